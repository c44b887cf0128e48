using System;
using System.Runtime.Serialization;

namespace Ralvorix.Scanning.Mac
{
    /// <summary>
    /// Exception thrown during Mac Os Scanning
    /// </summary>
    [Serializable]
    public class MacException : Exception
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public MacException() // NOSONAR
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        public MacException(string message) // NOSONAR
            : base(message) // NOSONAR
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="innerException">Thrown exception</param>
        public MacException(string message, Exception innerException) // NOSONAR
            : base(message, innerException) // NOSONAR
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected MacException(SerializationInfo info, StreamingContext context)
            : base(info, context) // NOSONAR
        {
        }
    }
}
