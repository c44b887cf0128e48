/*
 * Exception for an unexpected null, whose type-based constructor formats its message as "TypeName,
 * message".
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions;

[Serializable]
public class ObjectNullException : Exception {
    public ObjectNullException(Type typeOfObject, string message) : base($"{typeOfObject.Name}, {message}") { }
    public ObjectNullException(string message, Exception innerException) : base(message, innerException) { }
}
