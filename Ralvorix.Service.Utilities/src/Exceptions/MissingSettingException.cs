/*
 * Exception for a missing application setting, so a setting named "Port" gives the message
 * "Missing application setting: Port".
 */
using System;

namespace Ralvorix.Service.Utilities.Exceptions;

[Serializable]
public class MissingSettingException : Exception {
    public MissingSettingException(string setting) : base($"Missing application setting: {setting}") { }
    public MissingSettingException(string setting, Exception innerException) : base($"Missing application setting: {setting}", innerException) { }
}
