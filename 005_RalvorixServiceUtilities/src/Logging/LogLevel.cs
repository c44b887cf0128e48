namespace Ralvorix.Service.Utilities.Logging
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
        Verbose = 8
    }
}
