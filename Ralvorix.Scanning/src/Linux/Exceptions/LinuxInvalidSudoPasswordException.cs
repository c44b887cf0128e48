/*
 * Signals that the sudo password for a named user was rejected, and maps to
 * LinuxSudoPasswordIncorrect. For a user scan, the message reads "User 'scan's password is
 * incorrect".
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
    [Serializable]
    public class LinuxInvalidSudoPasswordException : LinuxException
    {
        public LinuxInvalidSudoPasswordException(string userName) : base($"User '{userName}'s password is incorrect")
        {
        }

        protected LinuxInvalidSudoPasswordException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public override AssetErrorType AssetErrorType => AssetErrorType.LinuxSudoPasswordIncorrect;

    }
}
