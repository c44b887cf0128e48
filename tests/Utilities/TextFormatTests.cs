/*
 * Checks small text helpers one behaviour at a time: distinguished-name splitting, INI lookup,
 * bash escaping, capitalising, launch-daemon paths, uptime parsing and the converter classes. The
 * converters compose. PipedConverter runs its parts in the order given, and
 * DelimitedValuesConverter applies an inner converter to each delimited piece.
 */
using System;
using Ralvorix.Service.Utilities.Converters;
using Ralvorix.Service.Utilities.Converters.Dates;
using Ralvorix.Service.Utilities.Converters.Strings;
using Ralvorix.Service.Utilities.Ini;
using Ralvorix.Service.Utilities.Plist;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.X500;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class TextFormatTests
    {
        [Fact]
        public void DistinguishedNameSplitsOnlyOnPlainSeparators()
        {
            var dn = new DistinguishedName("CN=Smith\\, John, OU=\"Sales; EU\";DC=example");

            // Both "," and ";" separate RDNs, but an escaped comma and a semicolon inside quotes
            // do not; the space after a separator is dropped.
            Assert.Equal(new[] { "CN=Smith\\, John", "OU=\"Sales; EU\"", "DC=example" }, dn.RdnList);
            Assert.Empty(new DistinguishedName("  ").RdnList);
            // A trailing backslash escapes nothing and must be rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => new DistinguishedName("CN=a\\"));
        }

        [Fact]
        public void IniValuesAreFoundIgnoringCase()
        {
            var ini = new IniReader("[General]\nVersion=10.4.2\nname=agent\n");

            // Key lookup ignores case, so "version" finds Version; an absent key gives null.
            Assert.Equal("10.4.2", ini.GetValue("version"));
            Assert.Null(ini.GetValue("missing"));
        }

        [Fact]
        public void IniValuesKeepEqualsSignsAndDropCarriageReturns()
        {
            var ini = new IniReader("[General]\r\nVersion=10.4.2\r\nConnection=Server=db;Port=5\r\n");

            Assert.Equal("10.4.2", ini.GetValue("version"));
            // Only the first "=" separates key from value, and the carriage return of CRLF line
            // ends is not kept in values.
            Assert.Equal("Server=db;Port=5", ini.GetValue("connection"));
        }

        [Fact]
        public void BashEscapingKeepsBackticksLiteral()
        {
            // A backtick gets a backslash before it, so bash treats it as a literal character and
            // does not start command substitution.
            Assert.Equal("pa\\`ss", "pa`ss".EscapeBashString());
        }

        [Fact]
        public void UpperFirstCapitalisesOnlyTheFirstLetterAndKeepsAnEmptyString()
        {
            // The rest of the word is lowered too, so hELLO becomes Hello; an empty string stays
            // empty instead of throwing.
            Assert.Equal("Hello", "hELLO".UpperFirst());
            Assert.Equal("", "".UpperFirst());
        }

        [Fact]
        public void PlistNamesBecomeLaunchDaemonPaths()
        {
            var plist = new PlistHelper();

            Assert.Equal("/Library/LaunchDaemons/com.example.agent.plist", plist.FormatPlist("com.example.agent"));
            // A value that is already a full path comes back unchanged, without a second prefix or
            // extension.
            Assert.Equal("/Library/LaunchDaemons/x.plist", plist.FormatPlist("/Library/LaunchDaemons/x.plist"));
        }

        [Theory]
        [InlineData("3 days,  4:05", 273900)]
        [InlineData("2:10", 7800)]
        [InlineData("3 hrs", 10800)]
        [InlineData("2 days, 5 mins", 173100)]
        public void UptimeTextBecomesSeconds(string uptime, long seconds)
        {
            // Worked rows: 3 days is 259200 s, plus 4:05 (14700 s), gives 273900. 2:10 alone is
            // 7800. 3 hrs is 10800. 2 days plus 5 mins is 172800 + 300 = 173100.
            Assert.Equal(seconds, UptimeConverter.ConvertUptime(uptime));
        }

        [Fact]
        public void ConvertersPipePadClampAndScale()
        {
            // Truncating to 8 leaves "Ralvorix", which the dictionary maps to "RX". In the other
            // order the full text would not match the dictionary key and the result would not be
            // "RX".
            var pipe = new PipedConverter<string>(new Truncator(8), new DictionaryConverter<string>("Ralvorix", "RX"));

            Assert.Equal("RX", pipe.Convert("Ralvorix Agent"));
            // Each piece between dots is padded to width 3: 1 becomes 001 and 22 becomes 022.
            Assert.Equal("001.022", new DelimitedValuesConverter('.', new PadLeadingCharacterConverter('0', 3)).Convert("1.22"));
            // Convert moves DateTime.MinValue to MinDate, while Verify returns null for
            // DateTime.MaxValue instead of a date.
            Assert.Equal(SqlDateNormalizer.MinDate, new SqlDateNormalizer().Convert(DateTime.MinValue));
            Assert.Null(new SqlDateNormalizer().Verify(DateTime.MaxValue));
            // 1572864 bytes / 1048576 = 1.5 MB.
            Assert.Equal(1.5m, 1572864m.ConvertByteToSize(ByteConversion.SizeUnits.MB));
            Assert.Throws<ArgumentOutOfRangeException>(() => new Truncator(-1));
        }
    }
}
