/*
 * Exception for VMwareWorkspaceOneUem failures, carrying a message and optionally the exception
 * that caused it.
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions;

[Serializable]
public class VMwareWorkspaceOneUemException : Exception {
    public VMwareWorkspaceOneUemException(string message) : base(message) { }
    public VMwareWorkspaceOneUemException(string message, Exception innerException) : base(message, innerException) { }
}
