/*
 * Serializable exception that carries only a message, with no inner exception or extra data.
 */
using System;

namespace Ralvorix.Service.Utilities
{
    [Serializable]
    internal class MultipartParseException : Exception
    {
        public MultipartParseException(string message) : base(message) { }
    }
}
