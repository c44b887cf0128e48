/*
 * Exception type that carries only a message and an optional inner exception, with no added state.
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions
{
    public class AssetMistmatchException : Exception
    {
        public AssetMistmatchException(string message) : base(message)
        {
        }

        public AssetMistmatchException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
