/*
 * Serializable exception that only passes a message, and optionally an inner exception, to the
 * base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace Ralvorix.Service.Utilities.Exceptions
{
    [Serializable]
    public class CustomException : Exception
    {
        public CustomException(string message) : base(message)
        {
        }

        public CustomException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when the exception is deserialized.
        /// </summary>
        protected CustomException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
