namespace Ralvorix.PowerShell
{
    /// <summary>
    /// Outcome of connecting to a target or running a script on it.
    /// </summary>
    public enum PsTaskStatus
    {
        FailedDueToAnyReason,
        Success,
        FailedDueToHostNotFound,
        FailedDueToAccessDenied,
        FailedDueToPowerShellConnectionTimeOut,
        PowerShellNotConfiguredForRemoteAccess,
        PowerShellRequestedUrlNotAvailable,
        TargetNameNotResolved,
        SslLibraryError,
        NoLogonServersAvailable,
        UnknownConnectionError,
        CouldNotAddRemoteCredentials,
        ScriptFailed,
        ScriptCompletedWithErrors,

        // Other names built scanning callers use for the same outcomes.
        ExecutionSucceeded = Success,
        Faulted = ScriptCompletedWithErrors
    }
}
