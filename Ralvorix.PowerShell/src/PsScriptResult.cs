namespace Ralvorix.PowerShell
{
    using System.Collections.Generic;
    using System.Management.Automation;

    /// <summary>
    /// Represents the result of one script run on a target.
    /// </summary>
    public class PsScriptResult
    {
        public PsScriptResult(int scriptNumber, PsTaskStatus status)
        {
            this.ScriptNumber = scriptNumber;
            this.Status = status;
        }

        /// <summary>
        /// Gets the 1-based position of the script in the list that was run.
        /// </summary>
        public int ScriptNumber { get; }

        /// <summary>
        /// Gets the objects the script wrote to its output, in order.
        /// </summary>
        public List<PSObject> Items { get; } = new List<PSObject>();

        public PsTaskStatus Status { get; set; }

        public string ErrorMessage { get; set; }
    }
}
