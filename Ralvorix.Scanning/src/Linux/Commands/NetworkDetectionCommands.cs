/*
 * Collects network interface, MAC address and default gateway data from the host behind an
 * IDataSource by running shell commands and handing their cleaned text to an injected
 * INetworkDetectionParser. Each public method follows nearly the same path: log its own name, run
 * one fixed command line, pass the output through CommandHelper.CleanCommandResult and
 * CommandHelper.ValidateResult, log the text, then parse it. The parser, set once in the
 * constructor, is the only shared state, so the methods can be called in any order and keep
 * nothing between calls. Exceptions thrown inside the try blocks are caught and logged, and the
 * method then returns an empty list, null or false, depending on its return type. Values that
 * callers pass in are wrapped by QuoteArgument before they go into a command line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands
{
    /// <summary>
    /// Has no fields besides the parser, and each call takes its IDataSource as an argument, so one
    /// instance can be used with any number of data sources.
    /// </summary>
    public class NetworkDetectionCommands : INetworkDetectionCommands
    {
        /// <summary>
        /// Set only in the constructor, and never null afterwards because a null argument is
        /// rejected there.
        /// </summary>
        private readonly INetworkDetectionParser _networkDetectionParser;

        public NetworkDetectionCommands(INetworkDetectionParser networkDetectionParser)
        {
            // Because null is rejected here, no method needs its own null check on the parser.
            if (networkDetectionParser == null)
            {
                throw new ArgumentNullException(nameof(networkDetectionParser));
            }
            _networkDetectionParser = networkDetectionParser;
        }

        /// <summary>
        /// Turns a caller-supplied value into one single-quoted word in POSIX shell syntax, so
        /// spaces and shell symbols inside it are taken literally rather than interpreted by the
        /// shell.
        /// </summary>
        private static string QuoteArgument(string value)
        {
            // Null and empty are returned unchanged, and C# concatenation turns null into an empty
            // string, so the command is then built with nothing after the space that precedes the
            // argument.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Nothing can be escaped inside single quotes, so each embedded quote becomes '\'',
            // which closes the quote, adds an escaped quote and reopens it. Example: eth0 becomes
            // 'eth0' and a'b becomes 'a'\''b'.
            return "'" + value.Replace("'", @"'\''") + "'";
        }

        /// <inheritdoc />
        public List<LinuxNetworkDetection> GetNetworkInterfacesWithSbinIpA(IDataSource dataSource)
        {
            // Written before the try block, so the probe name reaches the file log even when the
            // command fails later.
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetNetworkInterfacesWithSbinIpA");

            try
            {
                // Only the Output text of the command result is used, and the status code is
                // ignored; GetAndMapDefaultGatewayWithIpRoute is the one method that reads it.
                var sbinIpOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"/sbin/ip a", false).Output);
                // Any exception raised by this check falls into the catch blocks below, which turn
                // it into an empty list.
                CommandHelper.ValidateResult(sbinIpOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + sbinIpOutput);
                // ip prints one block per interface (header, link and address lines), which is the
                // form ParseIpNetworkInterfaces receives.
                return _networkDetectionParser.ParseIpNetworkInterfaces(sbinIpOutput);
            }
            catch (LinuxException ex)
            {
                // A LinuxException goes to the file appender only, while any other exception,
                // caught next, is logged with LogLevel.All.
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                // The result is an empty list, not null, so callers can iterate it without a null
                // check; it looks the same as a host that reported no interfaces.
                return new List<LinuxNetworkDetection>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
        }

        /// <inheritdoc />
        public List<LinuxNetworkDetection> GetNetworkInterfacesWithSbinIfconfigA(IDataSource dataSource)
        {
            // Same sequence as GetNetworkInterfacesWithSbinIpA, but it reads ifconfig output
            // through a different parser method.
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetNetworkInterfacesWithSbinIfconfigA");

            try
            {
                // The absolute /sbin path means the result does not depend on the PATH of the
                // shell that runs the command.
                var sbinIfconfigAOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"/sbin/ifconfig -a", false).Output);
                CommandHelper.ValidateResult(sbinIfconfigAOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + sbinIfconfigAOutput);
                // The three ifconfig -a variants differ only in how the binary is located, and all
                // of them share this parser method.
                return _networkDetectionParser.ParseIfconfigNetworkInterface(sbinIfconfigAOutput);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
        }

        /// <inheritdoc />
        public List<LinuxNetworkDetection> GetNetworkInterfacesWithUsrSbinIfconfigA(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetNetworkInterfacesWithUsrSbinIfconfigA");

            try
            {
                // This variant looks for the binary under /usr/sbin instead of /sbin.
                var usrSbinIfconfigAOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"/usr/sbin/ifconfig -a", false).Output);
                CommandHelper.ValidateResult(usrSbinIfconfigAOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + usrSbinIfconfigAOutput);
                return _networkDetectionParser.ParseIfconfigNetworkInterface(usrSbinIfconfigAOutput);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
        }

        /// <inheritdoc />
        public List<LinuxNetworkDetection> GetNetworkInterfacesWithIfconfigA(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetNetworkInterfacesWithIfconfigA");
 
            try
            {
                // The bare command name is resolved through the PATH of whatever runs the command.
                var ifconfigAOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"ifconfig -a", false).Output);
                CommandHelper.ValidateResult(ifconfigAOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + ifconfigAOutput);
                return _networkDetectionParser.ParseIfconfigNetworkInterface(ifconfigAOutput);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
        }

        /// <summary>
        /// Returns one detection rather than a list, and null rather than an empty result on
        /// failure, so callers must check for null.
        /// </summary>
        public LinuxNetworkDetection GetNetworkInterfaceWithIfconfigAndInterfaceName(IDataSource dataSource, string interfaceName)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetNetworkInterfaceWithIfconfigAndInterfaceName");

            try
            {
                var ifconfigInterfaceNameOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"ifconfig " + QuoteArgument(interfaceName), false).Output);
                CommandHelper.ValidateResult(ifconfigInterfaceNameOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + ifconfigInterfaceNameOutput);
                // ParseIfconfigWithInterfaceNameNetworks yields a single LinuxNetworkDetection
                // built from this one interface's output.
                return _networkDetectionParser.ParseIfconfigWithInterfaceNameNetworks(ifconfigInterfaceNameOutput);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <inheritdoc />
        public List<LinuxNetworkDetection> GetNetworkInterfacesWithNetstatIe(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetNetworkInterfacesWithNetstatIe");

            try
            {
                // The netstat -ie output is read by its own parser method, ParseNetstatNetworks.
                var netstatIeOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"netstat -ie", false).Output);
                CommandHelper.ValidateResult(netstatIeOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + netstatIeOutput);
                return _networkDetectionParser.ParseNetstatNetworks(netstatIeOutput);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
        }

        /// <inheritdoc />
        public List<LinuxNetworkDetection> GetNetworkInterfacesWithNetstatNi(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetNetworkInterfacesWithNetstatNi");

            try
            {
                var netstatNiOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"netstat -ni", false).Output);
                CommandHelper.ValidateResult(netstatNiOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + netstatNiOutput);
                // The output goes to the same parser method as the ifconfig variants, not to
                // ParseNetstatNetworks.
                return _networkDetectionParser.ParseIfconfigNetworkInterface(netstatNiOutput);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
        }

        /// <inheritdoc />
        public List<LinuxNetworkDetection> GetMacInfoWithLanscanAI(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetMacInfoWithLanscanAI");

            try
            {
                // Runs lanscan -ai and turns its output into detections through
                // ParseLanscanMacInfo; on failure the result is an empty list.
                var lanscanAiOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"lanscan -ai", false)
                        .Output);
                CommandHelper.ValidateResult(lanscanAiOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + lanscanAiOutput);

                return _networkDetectionParser.ParseLanscanMacInfo(lanscanAiOutput);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return new List<LinuxNetworkDetection>();
            }
        }

        /// <inheritdoc />
        public string GetMacInfoWithUsrSbinArp(IDataSource dataSource, string ip)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetMacInfoWithUsrSbinArp");

            try
            {
                var usrSbinArpOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"/usr/sbin/arp " + QuoteArgument(ip), false)
                        .Output);
                CommandHelper.ValidateResult(usrSbinArpOutput);

                // The log line shows the ip as the caller gave it, without the quoting that was
                // added to the command.
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly,
                    @"/usr/sbin/arp " + ip + ".Result: " + usrSbinArpOutput);

                // ParseArpMacInfo reduces the arp output to a single string, and any failure gives
                // null.
                return _networkDetectionParser.ParseArpMacInfo(usrSbinArpOutput);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <inheritdoc />
        public string GetMacInfoWithNetstatINAI(IDataSource dataSource, string interfaceName)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetMacInfoWithNetstatINAI");

            try
            {
                var netstatINAIOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"netstat -I " + QuoteArgument(interfaceName) + " -nai",
                        false).Output);
                CommandHelper.ValidateResult(netstatINAIOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result for POS: " + netstatINAIOutput);
                return _networkDetectionParser.ParseNetstatMacInfo(netstatINAIOutput);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <inheritdoc />
        public string GetMacAddressWithSbinIfconfigAGrepOE(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetMacAddressWithSbinIfconfigAGrepOE");

            try
            {
                // The pattern matches six two-digit hex groups joined by ':' or '-', such as
                // 52:54:00:12:34:56 or 52-54-00-12-34-56, and -o makes grep print each match alone
                // on its own line.
                var macOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"/sbin/ifconfig -a | grep -oE [0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}"
                        , false).Output);
                CommandHelper.ValidateResult(macOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + macOutput);

                // The newline separator fits the one-address-per-line output that -o produces.
                return _networkDetectionParser.ParseIfconfigMacAddress(macOutput, '\n');
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <inheritdoc />
        public string GetMacAddressWithSbinIfconfigAGrepE(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetMacAddressWithSbinIfconfigAGrepE");

            try
            {
                // Without -o, grep prints every whole line that contains a match, so each address
                // stays embedded in the rest of that line's text.
                var macOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"/sbin/ifconfig -a | grep -E [0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}"
                        , false).Output);
                CommandHelper.ValidateResult(macOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + macOutput);

                // Splitting on a space breaks the matching lines into words, from which the parser
                // takes the address.
                return _networkDetectionParser.ParseIfconfigMacAddress(macOutput, ' ');
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <inheritdoc />
        public string GetMacAddressWithNetstatIaGrepE(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetMacAddressWithNetstatIaGrepE");

            try
            {
                // Applies the same hex-group pattern to netstat -ia, again printing whole matching
                // lines.
                var macOutput =
                    CommandHelper.CleanCommandResult(dataSource.RunCommand(@"netstat -ia | grep -E [0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}[:-][0-9a-fA-F]{2}"
                        , false).Output);
                CommandHelper.ValidateResult(macOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + macOutput);

                // The separator is a space, as in GetMacAddressWithSbinIfconfigAGrepE, because the
                // grep output here also keeps whole lines.
                return _networkDetectionParser.ParseIfconfigMacAddress(macOutput, ' ');
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <inheritdoc />
        public string GetMacAddressWithUsrSbinArpAndIp(IDataSource dataSource, string deviceIpAddress)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly,
                @"GetMacAddressWithUsrSbinArpAndIp");

            try
            {
                var macOutput =
                    CommandHelper.CleanCommandResult(
                        dataSource.RunCommand(@"/usr/sbin/arp " + QuoteArgument(deviceIpAddress), false)
                            .Output);
                CommandHelper.ValidateResult(macOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly,
                    @"Result of ""/usr/sbin/arp"": " +
                    macOutput);

                // Unlike GetMacInfoWithUsrSbinArp, this method parses the arp output with
                // ParseIfconfigMacAddress, splitting it on spaces.
                return _networkDetectionParser.ParseIfconfigMacAddress(macOutput, ' ');
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return null;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return null;
            }
        }

        /// <inheritdoc />
        public bool GetAndMapDefaultGatewayWithIpRoute(IDataSource dataSource,
            List<LinuxNetworkDetection> networkDetections)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetAndMapDefaultGatewayWithIpRoute");

            try
            {
                // The raw result is kept, not only its text, because the checks below need
                // StatusCode; show table all lists the routes of every routing table, not only the
                // main one.
                var ipRouteOutput = dataSource.RunCommand(@"ip route show table all", false);
                var ipRouteCleanedOutput =
                    CommandHelper.CleanCommandResult(ipRouteOutput.Output);

                // Exit code 0 with blank output means the routing table is empty, which counts as
                // success with nothing to map, so true is returned before ValidateResult runs.
                if (ipRouteOutput.StatusCode == 0 && string.IsNullOrWhiteSpace(ipRouteCleanedOutput))
                {
                    Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly,
                        @"No gateway found in routing table");
                    return true;
                }

                CommandHelper.ValidateResult(ipRouteCleanedOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + ipRouteCleanedOutput);
                // The parser maps any default gateway it finds onto the entries of
                // networkDetections, and it returns whether a gateway was found.
                var gatewayFound = _networkDetectionParser.ParseAndMapDefaultGatewayFromIpRoute(
                    ipRouteCleanedOutput, networkDetections);
                // A line counts as a default route only if it starts with default after trimming.
                var containsDefault = ipRouteCleanedOutput.Split('\n').Any(e => e.Trim().StartsWith("default"));

                return gatewayFound || ipRouteOutput.StatusCode == 0 && !containsDefault;
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                // False here means the gateway step failed; it is the same value as when a default
                // route was listed but not mapped.
                return false;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return false;
            }
        }

        /// <inheritdoc />
        public bool GetAndMapDefaultGatewayWithNetstatRn(IDataSource dataSource,
            List<LinuxNetworkDetection> networkDetections)
        {
            Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"GetAndMapDefaultGatewayWithNetstatRn");

            try
            {
                // The awk range /Destination|default/,0 prints from the first line containing
                // Destination or default through the end of the input, because 0 never closes the
                // range, so any lines above the table header are dropped.
                var netstatRnOutput =
                    CommandHelper.CleanCommandResult(dataSource
                        .RunCommand(@"netstat -rn | awk '/Destination|default/,0'", false).Output);
                CommandHelper.ValidateResult(netstatRnOutput);

                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, @"Result: " + netstatRnOutput);
                // The parser's result is returned as it is, with no status-code check and no
                // special case for empty output, unlike the ip route variant.
                return _networkDetectionParser.ParseAndMapDefaultGatewayFromNetstatRn(netstatRnOutput,
                    networkDetections);
            }
            catch (LinuxException ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.FileAppenderOnly, ex.GetInnermostExceptionMessage());
                return false;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.OSScan, LogLevel.All, ex.GetInnermostExceptionMessage());
                return false;
            }
        }
    }
}
