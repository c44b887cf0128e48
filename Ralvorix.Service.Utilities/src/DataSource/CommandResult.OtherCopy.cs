/*
 * Holds the outcome of running a command: its output text and a status code. The status code is
 * nullable, so it stays null when no code was recorded.
 */
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.DataSource
{
    public class CommandResult
    {
        #region private fields
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _output;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int? _statusCode;
        #endregion

        public CommandResult() { }
        public string Output { get { return _output; } set { _output = value; } }
        public int? StatusCode { get { return _statusCode; } set { _statusCode = value; } }
    }
}
