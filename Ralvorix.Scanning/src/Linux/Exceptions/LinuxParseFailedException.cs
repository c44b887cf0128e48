/*
 * Signals that command output could not be parsed, and maps to LinuxParseDataFailed. It is
 * declared internal, so it can be thrown only within this assembly.
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
    [Serializable]
    internal class LinuxParseFailedException : LinuxException
    {
        public LinuxParseFailedException()
        {
        }

        /// <summary>
        /// The caller's message is passed through unchanged.
        /// </summary>
        public LinuxParseFailedException(string message) : base(message)
        {
        }

        protected LinuxParseFailedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public override AssetErrorType AssetErrorType => AssetErrorType.LinuxParseDataFailed;

    }
}
