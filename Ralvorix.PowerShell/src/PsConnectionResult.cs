namespace Ralvorix.PowerShell
{
    /// <summary>
    /// As a struct, a default instance has the default PsTaskStatus and a null ErrorMessage, and
    /// copies do not share changes.
    /// </summary>
    public struct PsConnectionResult
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PsConnectionResult"/> struct.
        /// </summary>
        /// <param name="status"> The connection outcome. </param>
        /// <param name="errorMessage"> The error message, if any. </param>
        public PsConnectionResult(PsTaskStatus status, string errorMessage = null)
        {
            this.Status = status;
            this.ErrorMessage = errorMessage;
        }

        /// <summary>
        /// Gets or sets the <see cref="PsTaskStatus"/>.
        /// </summary>
        public PsTaskStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the error message, if any.
        /// </summary>
        public string ErrorMessage { get; set; }
    }
}
