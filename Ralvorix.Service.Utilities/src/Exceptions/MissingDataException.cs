/*
 * Exception for absent required data, holding a message and optionally the underlying cause.
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions;

[Serializable]
public class MissingDataException : Exception {
    public MissingDataException(string message) : base(message) { }
    public MissingDataException(string message, Exception innerException) : base(message, innerException) { }
}
