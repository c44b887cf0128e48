using Ralvorix.Service.Logging;

namespace Ralvorix.Scanning.Linux.Parsers
{
    /// <summary>
    /// The log section the PCI card and optical drive parsers write to.
    /// </summary>
    public static class LoggerConstants
    {
        public const LogSection ScanningSection = LogSection.Scanner;
    }
}
