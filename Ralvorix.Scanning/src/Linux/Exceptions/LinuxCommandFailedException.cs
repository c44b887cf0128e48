/*
 * Signals that running a named Linux command failed. The command text goes into the message, and
 * the error maps to the CommandFailed asset error category.
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
    [Serializable]
    public class LinuxCommandFailedException : LinuxException
    {
        /// <summary>
        /// No command text is given here, so the message falls back to the default supplied by
        /// Exception.
        /// </summary>
        public LinuxCommandFailedException()
        {
        }

        public LinuxCommandFailedException(string command) : base("Error executing command: " + command)
        {
        }

        protected LinuxCommandFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override AssetErrorType AssetErrorType => AssetErrorType.CommandFailed;
    }
}
