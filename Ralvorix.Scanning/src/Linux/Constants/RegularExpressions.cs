namespace Ralvorix.Scanning.Linux.Constants
{
    public static class RegularExpressions
    {
        // lastlog's time stamp, e.g. "Mon Dec 11 10:22:33 +0000 2023" (older versions leave out the zone).
        public const string RegexLinuxDateFormatted = @"[A-Za-z]{3} [A-Za-z]{3} +\d{1,2} \d{2}:\d{2}:\d{2}( [+-]\d{4})? \d{4}";
        public const string RegexWhiteSpaceCharacters = @"\s+";
    }

    /// <summary>
    /// The keys of /etc/login.defs that UserParser reads.
    /// </summary>
    public static class ConfigLoginKeyNames
    {
        public const string UidMin = UserConstants.UidMin;
        public const string UidMax = UserConstants.UidMax;
    }
}
