namespace Ralvorix.Service.Logging
{
    /// <summary>
    /// The kind of output a caller names for a section message; the names are the ones the
    /// callers use.
    /// </summary>
    public enum LoggingType
    {
        None,
        Audit,
        BOTH,
        DISK,
        ExtendedLogging,
        File,
        FileLogging,
        FileLogs,
        FileSystem,
        Log,
        LogBoth,
        MinimalFile,
        NormalFile,
        Performance,
        RECONCILIATION,
        Remote,
        ReportOnly,
        Scanning,
        ServiceError,
        Silent,
        Text,
        ToUserAndService,
        WTS
    }
}
