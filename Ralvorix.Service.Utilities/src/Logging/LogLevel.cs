namespace Ralvorix.Service.Logging
{
    /// <summary>
    /// Lower values are more severe; Off (-1) disables a section in ShouldBeLogged.
    /// </summary>
    public enum LogLevel
    {
        Off = -1,
        Emergency = 0,
        Alert = 1,
        Critical = 2,
        Error = 3,
        Warning = 4,
        Notice = 5,
        Informational = 6,
        Debug = 7,
        Verbose = 8,

        // Other names the callers use for the levels above.
        NONE = Off,
        Fatal = Critical,
        E = Error,
        ERROR = Error,
        ErrorLabel = Error,
        WARN = Warning,
        Warn = Warning,
        WARNING = Warning,
        Medium = Warning,
        Normal = Notice,
        INFO = Informational,
        Info = Informational,
        Information = Informational,
        Low = Informational,
        DEBUG = Debug,
        LevelDebugPlus = Debug,
        FileAppenderOnly = Debug,
        TRUE = Debug,
        DebugVerbose = Verbose,
        LevelDebugPlusPlus = Verbose,
        Detailed = Verbose,
        Details = Verbose,
        HighVerbose = Verbose,
        VeryVerbose = Verbose,
        VERBOSE = Verbose,
        Trace = Verbose,
        TRACE = Verbose,
        HIDDEN = Verbose,
        NotSet = Verbose,
        All = Verbose,
        AllWinrmScanning = Verbose
    }
}
