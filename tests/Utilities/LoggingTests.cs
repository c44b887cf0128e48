/*
 * Checks that the LogSnmp level read from appSettings filters what Logger.LogSection writes. The
 * check runs in a fresh AppDomain through ConfiguredDomain, so Logger.Initialize reads the given
 * config and not static state left by other tests.
 */
using System;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using Ralvorix.Service.Logging;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class LoggingTests
    {
        /// <summary>
        /// Level 4 lets Warning and ERROR through and drops Debug; -1 writes nothing for the
        /// section.
        /// </summary>
        [Theory]
        [InlineData("4", "LOGSNMP | WARNING | kept|LOGSNMP | ERROR | kept")]
        [InlineData("-1", "")]
        public void SectionLevelFromConfigDecidesWhatIsWritten(string snmpLevel, string expected)
        {
            var config = "<configuration><appSettings><add key=\"LogSnmp\" value=\"" + snmpLevel + "\"/></appSettings></configuration>";
            var written = (string)ConfiguredDomain.Run(config, () =>
            {
                var memory = new MemoryAppender();
                // A MemoryAppender on the Logger assembly's repository keeps rendered events in
                // memory so they can be read back inside the domain.
                BasicConfigurator.Configure(LogManager.GetRepository(typeof(Logger).Assembly), memory);
                Logger.Initialize();
                Logger.LogSection(LogSection.LogSnmp, LogLevel.Warning, "kept");
                Logger.LogSection(LogSection.LogSnmp, LogLevel.ERROR, new Exception("boom"), "kept", LoggingType.File);
                Logger.LogSection(LogSection.LogSnmp, LogLevel.Debug, "dropped");
                // Only lines starting with the section tag are kept, each is cut just after "kept"
                // to drop appended text such as the exception, and the joined result returns
                // through SetData.
                AppDomain.CurrentDomain.SetData("result", string.Join("|", memory.GetEvents()
                    .Select(e => e.RenderedMessage).Where(m => m.StartsWith("LOGSNMP"))
                    .Select(m => m.Substring(0, m.IndexOf("kept", StringComparison.Ordinal) + 4))));
            });

            Assert.Equal(expected, written);
        }
    }
}
