/*
 * Exception type for API failures, carrying a message and optionally the exception that caused it.
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions;

[Serializable]
public class ApiException : Exception {
    public ApiException(string message) : base(message) { }
    public ApiException(string message, Exception innerException) : base(message, innerException) { }
}
