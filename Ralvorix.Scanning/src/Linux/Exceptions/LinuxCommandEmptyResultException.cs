/*
 * Signals that a Linux command produced an empty string as output, and reports it through the
 * shared base as the CommandEmptyResult asset error category.
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
    [Serializable]
    public class LinuxCommandEmptyResultException : LinuxException
    {
        public LinuxCommandEmptyResultException() : base("Command returned an empty string.")
        {
        }

        /// <summary>
        /// Restores the exception from serialized data, which a [Serializable] exception type
        /// needs.
        /// </summary>
        protected LinuxCommandEmptyResultException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public override AssetErrorType AssetErrorType => AssetErrorType.CommandEmptyResult;
    }
}
