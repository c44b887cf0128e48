namespace Ralvorix.PowerShell
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents the result of a WinRM command.
    /// </summary>
    public class PsResult
    {
        #region Fields

        /// <summary>
        /// The list is created once and never replaced, so callers add script results through the
        /// ScriptResults property.
        /// </summary>
        private readonly IList<PsScriptResult> scriptResults = new List<PsScriptResult>();

        private readonly string target;

        private PsTaskStatus status;

        private string errorMessage;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The target is fixed at construction; status and error message can still be changed
        /// later.
        /// </summary>
        public PsResult(string target, PsTaskStatus status)
        {
            this.target = target;
            this.Status = status;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the hostname or IP address of the target.
        /// </summary>
        public string Target => this.target;

        /// <summary>
        /// Gets the result of each individual WinRM script on the target.
        /// </summary>
        public IList<PsScriptResult> ScriptResults => this.scriptResults;

        /// <summary>
        /// Gets or sets the <see cref="PsTaskStatus"/>.
        /// </summary>
        public PsTaskStatus Status
        {
            get => this.status;
            set => this.status = value;
        }

        /// <summary>
        /// Gets or sets the error message, if any.
        /// </summary>
        public string ErrorMessage
        {
            get => this.errorMessage;
            set => this.errorMessage = value;
        }

        #endregion
    }
}
