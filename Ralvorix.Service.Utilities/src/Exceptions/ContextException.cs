/*
 * Exception whose type-based constructor puts the type's short name before the message, so a type
 * Foo and "not set" give "Foo, not set".
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions;

[Serializable]
public class ContextException : Exception {
    public ContextException(Type typeOfObject, string message) : base($"{typeOfObject.Name}, {message}") { }
    public ContextException(string message, Exception innerException) : base(message, innerException) { }
}
