/*
 * Signals that a command's exit status was not acceptable. The status code is embedded in the
 * message, and the error maps to InvalidStatusCode.
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
    [Serializable]
    public class LinuxInvalidStatusCodeException : LinuxException
    {
        public LinuxInvalidStatusCodeException()
        {
        }

        /// <summary>
        /// statusCode is nullable, and a null value interpolates as an empty string, so the message
        /// then ends with "(Status code = )".
        /// </summary>
        public LinuxInvalidStatusCodeException(int? statusCode) : base(
            $"Command did not return error status code. (Status code = {statusCode})")
        {
        }

        protected LinuxInvalidStatusCodeException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        public override AssetErrorType AssetErrorType => AssetErrorType.InvalidStatusCode;

    }
}
