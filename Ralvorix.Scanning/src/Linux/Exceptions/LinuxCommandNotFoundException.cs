/*
 * Signals that a Linux command could not be found. The message appends the command text to
 * "Command not found: ", and the error maps to CommandNotFound.
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
    [Serializable]
    public class LinuxCommandNotFoundException : LinuxException
    {
        public LinuxCommandNotFoundException(string command) : base("Command not found: " + command)
        {
        }

        protected LinuxCommandNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override AssetErrorType AssetErrorType => AssetErrorType.CommandNotFound;
    }
}
