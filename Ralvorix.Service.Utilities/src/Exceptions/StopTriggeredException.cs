/*
 * Exception for a stop; only the message-only constructor sets HResult to -10000, and the wrapping
 * constructor keeps the default.
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions;

[Serializable]
public class StopTriggeredException : Exception {
    public StopTriggeredException(string message) : base(message) {
        HResult = -10000;
    }

    public StopTriggeredException(string message, Exception innerException) : base(message, innerException) { }
}
