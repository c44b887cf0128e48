namespace Ralvorix.PowerShell
{
    using System;

    /// <summary>
    /// Describes the most recent failed connection attempt to a sweeper.
    /// </summary>
    internal sealed class PsFailureInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PsFailureInfo"/> class.
        /// </summary>
        /// <param name="result"> The failed connection result. </param>
        /// <param name="observedAt"> The timestamp at which the failure was observed. </param>
        public PsFailureInfo(PsResult result, DateTime observedAt)
        {
            // The observation time is supplied by the caller rather than taken from the clock
            // here.
            this.LastFailureTime = observedAt;
            this.Status = result.Status;
            // A null, empty or whitespace message is replaced with the name of
            // UnknownConnectionError, so ErrorMessage is never blank.
            this.ErrorMessage = !string.IsNullOrWhiteSpace(result.ErrorMessage) ? result.ErrorMessage : PsTaskStatus.UnknownConnectionError.ToString();
        }

        /// <summary>
        /// The timestamp of the last failed connection attempt.
        /// </summary>
        public readonly DateTime LastFailureTime;

        /// <summary>
        /// The status of the last failed connection attempt.
        /// </summary>
        public readonly PsTaskStatus Status;

        /// <summary>
        /// The error message, if any.
        /// </summary>
        public readonly string ErrorMessage;
    }
}
