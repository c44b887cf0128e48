/*
 * Outcomes of connecting to a Linux target and running its scripts, each with Description text.
 * Unknown is zero, so a default value reads as Undefined. The values run from connection failure
 * through to a script failure.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Linux.Enums
{
    public enum LinuxConnectionStatus
    {
        [Description("Undefined")]
        Unknown = 0,
        [Description("All scripts ran successfully.")]
        Successful = 1,
        [Description("Error opening connection to target.")]
        FailedToConnect = 2,
        [Description("No valid credentials were found to logon to the target.")]
        CredentialsFailed = 3,
        [Description("Successfully logged on to host.")]
        AuthenticationSuccessful = 4,
        [Description("Failed to execute one of the subscripts.")]
        ScriptFail = 5
    }
}
