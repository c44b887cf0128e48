/*
 * Maps raw SNMPv3 error text to a short message by checking fixed substrings and returning the
 * text for the first match. Two different inputs give the same authentication-method message. A
 * null input matches no case, because the { } pattern needs a non-null value. Unrecognized text
 * returns an empty string.
 */
using System;

namespace Ralvorix.Service.Utilities.SNMP
{
    public static class SnmpV3ErrorTranslator
    {
        public static string MakeErrorHumanReadable(string errorMessage)
        {
            // Order matters when a message contains more than one listed substring: the earlier
            // case wins.
            switch (errorMessage)
            {
                case { } m when m.Contains("Engine default security level: authNoPriv not allowed."):
                    return "Device only allowes authNoPriv authentication, but no authentication was specified.";
                case { } m when m.Contains("Source security model does not match"):
                    return "Non-matching authentication method";
                case { } m when m.Contains("authNoPriv is not supported by this library"):
                    return "Non-matching authentication method";
                case { } m when m.Contains("Source security name does not match"):
                    return "Wrong username or password";
                case { } m when m.Contains("'TimeSyncComponent:SendNotSyncedRequest': Returning OK"):
                    return "Wrong password";
                case { } m when m.Contains("Engine id does not match"):
                    return "We are scanning a different device";
                case { } m when m.Contains("No supported security levels"):
                    return "No supported security levels, scanner supports only authNoPriv security level";
                case {} m when m.Contains("Unknown engine ID"):
                    return "Device is not responding";
                default:
                    return String.Empty;
            }
        }
    }
}
