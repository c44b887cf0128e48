/*
 * Signals that a named user is not allowed to run sudo. The message points to /etc/sudoers, and
 * the error maps to PossibleMissingVisibilityToSudoersFile.
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
    [Serializable]
    public class LinuxSudoersException : LinuxException
    {
        public LinuxSudoersException(string userName) : base($"User '{userName}' may not run sudo.  See /etc/sudoers file.")
        {
        }

        protected LinuxSudoersException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public override AssetErrorType AssetErrorType => AssetErrorType.PossibleMissingVisibilityToSudoersFile;
    }
}
