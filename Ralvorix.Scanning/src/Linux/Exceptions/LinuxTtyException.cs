/*
 * Signals that sudo requires a TTY for this user. A fixed message points to the requiretty setting
 * in /etc/sudoers, and the error maps to TtyEnabled.
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
    [Serializable]
    public class LinuxTtyException : LinuxException
    {
        public LinuxTtyException() : base("This user must have requiretty disabled. See /etc/sudoers file.")
        {
        }

        protected LinuxTtyException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public override AssetErrorType AssetErrorType => AssetErrorType.TtyEnabled;

    }
}
