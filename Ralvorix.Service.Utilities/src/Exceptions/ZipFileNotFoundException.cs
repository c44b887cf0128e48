/*
 * Exception for a zip file that cannot be found, with a message and an optional cause.
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions;

[Serializable]
public class ZipFileNotFoundException : Exception {
    public ZipFileNotFoundException(string message) : base(message) { }
    public ZipFileNotFoundException(string message, Exception innerException) : base(message, innerException) { }
}
