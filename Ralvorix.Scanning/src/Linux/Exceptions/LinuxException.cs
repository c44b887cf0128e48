/*
 * Abstract base for the Linux scanning exceptions. Each subclass supplies a fixed AssetErrorType,
 * so a failure can be classified by category rather than by its message text.
 */
using System;
using System.Runtime.Serialization;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Scanning.Linux.Exceptions
{
	[Serializable]
    public abstract class LinuxException : Exception
    {
        protected LinuxException()
        {
        }

        protected LinuxException(string message) : base(message)
        {
        }

        protected LinuxException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected LinuxException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        
        /// <summary>
        /// Because this is abstract, each concrete subclass must name its own category.
        /// </summary>
        public abstract AssetErrorType AssetErrorType { get; }
    }
}
