/*
 * Turns the text output of Linux and Unix network commands into LinuxNetworkDetection records or
 * single strings: ip-style interface listings, two ifconfig layouts, lanscan-style MAC tables,
 * address column tables, arp and netstat lines holding a MAC, and default-route lines. The
 * interface parsers cut the output into one chunk per interface header and fill a new record from
 * each chunk. Most public methods catch and log exceptions, then return what they have built so
 * far, or null. The gateway methods only set Gateway on records already in the given list, matched
 * by Name, so they run after an interface parser.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.IpAddresses;
using Ralvorix.Service.Utilities.MacAddresses;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Linux.Parsers;

public class NetworkDetectionParser : INetworkDetectionParser
{
    /// <summary>
    /// One converter instance serves every ifconfig, arp and netstat MAC conversion. The arp and
    /// netstat parsers treat a null or blank result from it as "not a MAC" and move on to the next
    /// candidate.
    /// </summary>
    private readonly MacAddressConverter _converter = new();

    /// <summary>
    /// Each interface in ip-style output starts with an "N: name:" header line. The offsets of
    /// these headers cut the text into one chunk per interface, and each chunk is parsed on its
    /// own. If any chunk throws, for example on a regex timeout or a malformed chunk, the catch
    /// below logs the error and returns only the records added before it.
    /// </summary>
    public List<LinuxNetworkDetection> ParseIpNetworkInterfaces(string commandResult)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug,
            "Parsing ip network interfaces to extract multiple addresses");

        var parsedNetworkDetections = new List<LinuxNetworkDetection>();
        try
        {
            var matches = Regex.Matches(commandResult, @"^\d{1,3}: ", RegexOptions.Multiline,
                TimeSpan.FromMilliseconds(200));
            var matchIndices = new List<int>();
            LinuxNetworkDetection parsedNetwork;
            foreach (Match match in matches)
            {
                matchIndices.Add(match.Index);
            }

            // The split indices are the start offsets of the headers, so each piece begins at its
            // own "N: " header; the empty piece before the first header is skipped.
            var result = commandResult.SplitAt(matchIndices);
            foreach (string networkInterface in result.Where(piece => !string.IsNullOrWhiteSpace(piece)))
            {
                parsedNetwork = ParseSingleNetworkInterface(networkInterface);
                if (parsedNetwork != null)
                {
                    parsedNetworkDetections.Add(parsedNetwork);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Error, ex, "Something went wrong while parsing network interfaces");
        }

        return parsedNetworkDetections;
    }

    /// <summary>
    /// Reads every field from a single flat token list. For example, "2: eth0: &lt;...&gt; mtu 1500
    /// qdisc fq_codel state UP group default qlen 1000\n    link/ether ..." gives the tokens "2:",
    /// "eth0:", "&lt;...&gt;", "mtu", "1500", ... "1000\n", "link/ether", ...
    /// </summary>
    private static LinuxNetworkDetection ParseSingleNetworkInterface(string networkInterface)
    {
        var networkDetection = new LinuxNetworkDetection();
        // The split is on single spaces only, so line breaks stay glued to the end of tokens such
        // as "1000\n". That is why the value helpers trim '\n'. The runs of indent spaces produce
        // empty tokens, which are dropped here.
        var outcomeRows = networkInterface.Split(' ').ToList();
        outcomeRows.RemoveAll(string.IsNullOrWhiteSpace);

        // The second token is the name, with every colon removed, so "eth0:" becomes "eth0". A
        // chunk with fewer than two tokens throws here, and the exception reaches the caller's
        // catch.
        networkDetection.Name = outcomeRows[1].Replace(":", string.Empty);
        string mac = ParseIpNetworkIntMac(outcomeRows);
        networkDetection.Mac = mac;

        // Tokens are compared whole, so "inet" does not match "inet6" tokens.
        IPInfo ipInfo = ParseIpNetworkIpInfo(outcomeRows, "inet");
        networkDetection.Mask = ipInfo?.Mask;
        networkDetection.Ip4 = ipInfo?.IpAddress;

        IPInfo ipv6Info = ParseIpNetworkIpInfo(outcomeRows, "inet6");
        // The IPv4 mask has priority. The IPv6 mask is used only when no IPv4 mask was found.
        if (string.IsNullOrWhiteSpace(networkDetection.Mask))
        {
            networkDetection.Mask = ipv6Info?.Mask;
        }

        networkDetection.Ip6 = ipv6Info?.IpAddress;

        networkDetection.Scope = ParseIpNetworkIntScope(outcomeRows);
        networkDetection.Broadcast = ParseIpNetworkIntBroadcast(outcomeRows);
        networkDetection.LinkEncap = ParseIpNetworkIntLinkEncap(outcomeRows);
        networkDetection.Mtu = ParseIpNetworkIntMtu(outcomeRows);
        networkDetection.State = ParseIpNetworkIntState(outcomeRows);
        networkDetection.Group = ParseIpNetworkIntGroup(outcomeRows);
        networkDetection.QDisc = ParseIpNetworkIntQdisc(outcomeRows);
        networkDetection.Master = ParseIpNetworkIntMaster(outcomeRows);

        return networkDetection;
    }

    /// <summary>
    /// Returns the token that follows the first token containing "link/". For "link/ether
    /// 52:54:00:aa:bb:cc" that is the MAC text, unconverted. Returns null if no such token exists
    /// or if it is the last token.
    /// </summary>
    private static string ParseIpNetworkIntMac(List<string> networkDetection)
    {
        string mac = null;
        int index = networkDetection.FindIndex(x => x.Contains("link/"));
        if (index >= 0 && index + 1 < networkDetection.Count)
        {
            mac = networkDetection[index + 1];
        }

        return mac;
    }

    private static IPInfo ParseIpNetworkIpInfo(List<string> networkDetection, string ipType)
    {
        var addresses = networkDetection.FindAllIndexOf(s => s == ipType);
        var ipAddresses = new List<string>();
        var masks = new List<string>();

        // Only a following token that contains '/' counts as an address. If ipType is the very
        // last token, indexing item + 1 throws.
        foreach (int index in addresses.Where(item => networkDetection[item + 1].Contains("/")))
        {
            string[] item = networkDetection[index + 1].Split('/');

            if (item.Length > 1)
            {
                string ipAddress = item[0];
                // int.Parse throws on a prefix that is not numeric. That exception ends the
                // parsing of the whole chunk.
                string mask = IPInfo.PrefixToSubnetmask(int.Parse(item[1]));
                if (!string.IsNullOrWhiteSpace(ipAddress)
                    && ipAddress != "127.0.0.1")
                {
                    ipAddresses.Add(ipAddress);
                    if (!string.IsNullOrWhiteSpace(mask))
                    {
                        masks.Add(mask);
                    }
                }
            }
        }

        return new IPInfo
        {
            IpAddress = ipAddresses.Any() ? string.Join(" ", ipAddresses) : null,
            Mask = masks.Any() ? string.Join(" ", masks) : null
        };
    }

    /// <summary>
    /// Returns the token after the first token that contains valuePrefix. The match is on a
    /// substring, not the whole token. For "mtu 1500" and the prefix "mtu", the result is "1500".
    /// The result is null when no token matches or when the match is the last token.
    /// </summary>
    private static string ParseIpNetworkIntStringValue(List<string> networkDetection, string valuePrefix)
    {
        string value = null;
        int index = networkDetection.FindIndex(x => x.Contains(valuePrefix));
        if (index >= 0 && index + 1 < networkDetection.Count)
        {
            value = networkDetection[index + 1];
            // Values at the end of a line carry the line break, e.g. "default\n", so the break is
            // trimmed off.
            value = value.TrimEnd('\n');
        }

        return value;
    }

    /// <summary>
    /// Gives null when there is no "mtu" token or its value is not an integer.
    /// </summary>
    private static int? ParseIpNetworkIntMtu(List<string> networkDetection)
    {
        return int.TryParse(ParseIpNetworkIntStringValue(networkDetection, "mtu"), out int result) ? result : null;
    }

    /// <summary>
    /// The state is lowercased, so "UP" becomes "up".
    /// </summary>
    private static string ParseIpNetworkIntState(List<string> networkDetection)
    {
        return ParseIpNetworkIntStringValue(networkDetection, "state").ToLower();
    }

    private static string ParseIpNetworkIntGroup(List<string> networkDetection)
    {
        return ParseIpNetworkIntStringValue(networkDetection, "group");
    }

    private static string ParseIpNetworkIntBroadcast(List<string> networkDetection)
    {
        string value = null;
        foreach (int index in networkDetection
                     .Select((item, i) => new { value = item, index = i })
                     .Where(item => item.value.Contains("brd"))
                     .Select(item => item.index).Reverse())
        {
            if (index >= 0 && index + 1 < networkDetection.Count)
            {
                value = networkDetection[index + 1].TrimEnd('\n');
                break;
            }
        }

        return value;
    }

    private static string ParseIpNetworkIntLinkEncap(List<string> networkDetection)
    {
        return ParseIpNetworkIntStringValue(networkDetection, "link/");
    }

    /// <summary>
    /// The first "scope" token is used, usually the one on the first address line. Its value is
    /// normalised, so "link" becomes "link-local", and values outside the known set become null.
    /// </summary>
    private static string ParseIpNetworkIntScope(List<string> networkDetection)
    {
        return CorrectScopeValue(ParseIpNetworkIntStringValue(networkDetection, "scope"));
    }

    private static string ParseIpNetworkIntQdisc(List<string> networkDetection)
    {
        return ParseIpNetworkIntStringValue(networkDetection, "qdisc");
    }

    private static string ParseIpNetworkIntMaster(List<string> networkDetection)
    {
        return ParseIpNetworkIntStringValue(networkDetection, "master");
    }

    /// <summary>
    /// Output that contains "mo:" anywhere goes to the line-based variant. All other output goes to
    /// the chunk-offset variant. A null input throws on Contains, and the catch then returns an
    /// empty list.
    /// </summary>
    public List<LinuxNetworkDetection> ParseIfconfigNetworkInterface(string commandResult)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug, "Parsing ifconfig command");

        var parsedNetworkDetections = new List<LinuxNetworkDetection>();
        try
        {
            if (commandResult.Contains("mo:"))
            {
                parsedNetworkDetections = ParseIfconfigNetworkInterfaceNorth(commandResult);
            }
            else
            {
                parsedNetworkDetections = ParseIfconfigNetworkInterfaceDefaultOutput(commandResult);
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Error, ex, "Something went wrong while parsing network interfaces");
        }

        return parsedNetworkDetections;
    }

    /// <summary>
    /// Works line by line. First it strips the "N: " prefixes and joins a header ending in a colon
    /// to its next line. Then it splits before each line that starts with a non-space run followed
    /// by a colon. Each chunk's lines are searched by key with FindValue. Values are cut at their
    /// first space, so only the first word is kept.
    /// </summary>
    private List<LinuxNetworkDetection> ParseIfconfigNetworkInterfaceNorth(string commandResult)
    {
        var networkDetections = new List<LinuxNetworkDetection>();
        try
        {
            // A leading "N: " prefix is removed from every line.
            commandResult = Regex.Replace(commandResult, "^\\d{1,3}: ", string.Empty, RegexOptions.Multiline,
                TimeSpan.FromMilliseconds(200));
            // \s* also matches line breaks, so a colon followed by trailing spaces and blank lines
            // collapses to ":\n".
            commandResult = Regex.Replace(commandResult, @":\s*\n", ":\n", RegexOptions.None,
                TimeSpan.FromMilliseconds(200));
            // The lookahead split keeps each "name:" header at the start of its own chunk.
            var networkInterfaces = Regex.Split(commandResult, "(?=^[^\\s]+:)", RegexOptions.Multiline,
                TimeSpan.FromMilliseconds(200)).ToList();
            networkInterfaces.RemoveAll(string.IsNullOrWhiteSpace);

            foreach (string networkInterface in networkInterfaces)
            {
                var networkDetection = new LinuxNetworkDetection();

                var commands = networkInterface.Split('\n').ToList();
                commands.RemoveAll(string.IsNullOrWhiteSpace);

                // A chunk whose first line is indented is not an interface header, and it yields
                // no record.
                if (commands[0][0] != ' ' && commands[0][0] != '\t')
                {
                    // The name is the text before the first space or tab, with trailing colons
                    // trimmed. If the header line has neither a space nor a tab, Remove(-1)
                    // throws. The catch below then ends the whole loop, so later interfaces are
                    // not returned.
                    networkDetection.Name = commands[0]
                        .Remove(commands[0].IndexOfAny(new[] { ' ', '\t' }))
                        .TrimEnd(':');

                    string element = commands.FindValue("LINKENCAP");
                    networkDetection.LinkEncap = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;

                    // The key is first looked up in upper case and, if that gives a blank result,
                    // in lower case.
                    element = commands.FindValue("HWADDR");
                    if (string.IsNullOrWhiteSpace(element))
                    {
                        element = commands.FindValue("hwaddr");
                    }

                    element = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;
                    networkDetection.Mac = _converter.Convert(element);

                    element = commands.FindValue("inet addr", ':');
                    networkDetection.Ip4 = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;

                    // When there is no "inet addr:" value, every "inet " occurrence is read by
                    // index i until one comes back empty. This builds parallel space-joined
                    // address, broadcast and mask lists.
                    if (string.IsNullOrWhiteSpace(networkDetection.Ip4))
                    {
                        int i = 0;
                        var ipAddresses = new List<string>();
                        var broadcasts = new List<string>();
                        var masks = new List<string>();
                        while (true)
                        {
                            element = commands.FindValue("inet ", ' ', i);
                            element = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;

                            if (string.IsNullOrWhiteSpace(element))
                            {
                                break;
                            }

                            ipAddresses.Add(element);

                            element = commands.FindValue("broadcast", ' ', i);
                            element = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;

                            broadcasts.Add(element);

                            element = commands.FindValue("netmask", ' ', i);
                            element = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;

                            if (element.ToLowerInvariant().StartsWith("ef"))
                            {
                                element =
                                    $"{int.Parse(element.Substring(2, 2), NumberStyles.HexNumber)}.{int.Parse(element.Substring(4, 2), NumberStyles.HexNumber)}.{int.Parse(element.Substring(6, 2), NumberStyles.HexNumber)}.{int.Parse(element.Substring(8, 2), NumberStyles.HexNumber)}";
                            }

                            string broadcast = commands.FindValue("Bcast", ' ', i);
                            broadcast = broadcast.Contains(' ') ? broadcast.Remove(broadcast.IndexOf(' ')) : broadcast;

                            if (!string.IsNullOrEmpty(broadcast))
                            {
                                element += $" / {broadcast}";
                            }

                            // A broadcast and a mask entry are added for every address, even when
                            // blank, so the three lists stay parallel. A blank entry joins into
                            // extra spaces.
                            masks.Add(element);
                            i++;
                        }

                        networkDetection.Ip4 = string.Join(" ", ipAddresses);
                        networkDetection.Broadcast = string.Join(" ", broadcasts);
                        networkDetection.Mask = string.Join(" ", masks);
                    }
                    else
                    {
                        // With an "inet addr" value present, only the first broadcast and netmask
                        // are read. There is no per-index loop in this branch.
                        element = commands.FindValue("broadcast");
                        networkDetection.Broadcast = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;

                        element = commands.FindValue("netmask");
                        networkDetection.Mask = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;

                        if (networkDetection.Mask.ToLowerInvariant().StartsWith("ef"))
                        {
                            networkDetection.Mask =
                                $"{int.Parse(networkDetection.Mask.Substring(2, 2), NumberStyles.HexNumber)}.{int.Parse(networkDetection.Mask.Substring(4, 2), NumberStyles.HexNumber)}.{int.Parse(networkDetection.Mask.Substring(6, 2), NumberStyles.HexNumber)}.{int.Parse(networkDetection.Mask.Substring(8, 2), NumberStyles.HexNumber)}";
                        }
                    }

                    // Ip6 keeps only the first word. The scope below is read from the full value,
                    // so a value "fe80::1 Scope: Link" gives Ip6 "fe80::1" and Scope "Link". The
                    // seven-character skip matches the length of "Scope: ", including its space.
                    element = commands.FindValue("inet6");
                    networkDetection.Ip6 = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;

                    element = element.Contains("Scope: ")
                        ? element.Substring(element.IndexOf("Scope: ") + 7).Trim()
                        : string.Empty;
                    networkDetection.Scope = element.Contains(' ') ? element.Remove(element.IndexOf(' ')) : element;

                    networkDetections.Add(networkDetection);
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Error, ex, "Something went wrong while parsing interface");
        }

        return networkDetections;
    }

    /// <summary>
    /// Splits before every line that does not start with whitespace, so each interface header,
    /// "eth0: flags=..." or "eth0      Link encap:...", begins its own chunk. Only one empty chunk
    /// is removed, and every remaining chunk yields a record, even one with no fields set.
    /// </summary>
    private List<LinuxNetworkDetection> ParseIfconfigNetworkInterfaceDefaultOutput(string commandResult)
    {
        var networkDetections = new List<LinuxNetworkDetection>();
        try
        {
            var networkInterfaces = Regex.Split(commandResult, "(?=^\\S)", RegexOptions.Multiline,
                TimeSpan.FromMilliseconds(200)).ToList();
            networkInterfaces.Remove(string.Empty);

            foreach (string networkInterface in networkInterfaces)
            {
                var networkDetection = ParseSingleIfconfigNetworkInterface(networkInterface);
                networkDetections.Add(networkDetection);
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Error, ex, "Something went wrong while parsing network interface");
        }

        return networkDetections;
    }

    /// <summary>
    /// Each label is found by its first ordinal occurrence, and the value ends at the next space or
    /// line break. A label whose value has no such terminator makes Remove(-1) throw. The calling
    /// loop then stops with the records built before it. Labels that are absent leave their field
    /// null.
    /// </summary>
    private LinuxNetworkDetection ParseSingleIfconfigNetworkInterface(string networkInterface)
    {
        var networkDetection = new LinuxNetworkDetection();
        if (networkInterface.Contains(' '))
        {
            // The name is the text before the first colon or space. Chunks with no space keep a
            // null Name.
            networkDetection.Name = networkInterface.Substring(0, networkInterface.IndexOfAny(new[] { ':', ' ' })).Trim();
        }

        // The offsets skip the label itself. "Link encap:" is 11 characters, and "HWaddr" is 6
        // plus one space. So "eth0 Link encap:Ethernet  HWaddr 00:11:22:33:44:55\n" gives
        // LinkEncap "Ethernet" and the MAC text "00:11:22:33:44:55".
        if (networkInterface.Contains("Link encap:"))
        {
            string result = networkInterface.Substring(networkInterface.IndexOf("Link encap:", StringComparison.Ordinal) + 11);
            networkDetection.LinkEncap = result.Remove(result.IndexOf(' '));
        }

        if (networkInterface.Contains("HWaddr"))
        {
            string result = networkInterface.Substring(networkInterface.IndexOf("HWaddr", StringComparison.Ordinal) + 7);
            networkDetection.Mac = _converter.Convert(result.Remove(result.IndexOf('\n')).ToUpperInvariant());
        }

        if (networkInterface.Contains("inet addr:"))
        {
            string result = networkInterface.Substring(networkInterface.IndexOf("inet addr:", StringComparison.Ordinal) + 10);
            networkDetection.Ip4 = result.Remove(result.IndexOf(' '));
        }

        if (networkInterface.Contains("Bcast:"))
        {
            string result = networkInterface.Substring(networkInterface.IndexOf("Bcast:", StringComparison.Ordinal) + 6);
            networkDetection.Broadcast = result.Remove(result.IndexOf(' '));
        }

        if (networkInterface.Contains("Mask:"))
        {
            string result = networkInterface.Substring(networkInterface.IndexOf("Mask:", StringComparison.Ordinal) + 5);
            networkDetection.Mask = result.Remove(result.IndexOf('\n'));
        }

        // The offset 12 skips "inet6 addr:" plus its space. Ip6 keeps any "/64" prefix suffix.
        // Scope is stored as written, e.g. "Link", without the normalisation used by the ip
        // parser.
        if (networkInterface.Contains("inet6 addr:"))
        {
            string result = networkInterface.Substring(networkInterface.IndexOf("inet6 addr:", StringComparison.Ordinal) + 12);
            networkDetection.Ip6 = result.Remove(result.IndexOf(' '));
        }

        if (networkInterface.Contains("Scope:"))
        {
            string result = networkInterface.Substring(networkInterface.IndexOf("Scope:", StringComparison.Ordinal) + 6);
            networkDetection.Scope = result.Remove(result.IndexOf('\n'));
        }

        return networkDetection;
    }

    /// <summary>
    /// Each line with at least two space-separated columns is read as "mac name". Lines whose first
    /// column is not hex, such as headers, are skipped. Mac is stored as the lowercased hex text
    /// without the converter.
    /// </summary>
    public List<LinuxNetworkDetection> ParseLanscanMacInfo(string commandResult)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug, "Parsing lanscanmac output");

        var networkDetections = new List<LinuxNetworkDetection>();
        try
        {
            string[] lines = commandResult.Split(['\n']);
            foreach (string line in lines)
            {
                string[] split = line.Trim().Split([' ',], StringSplitOptions.RemoveEmptyEntries);
                if (split.Length < 2)
                {
                    continue;
                }

                string macAddress = split[0].Trim().ToLowerInvariant();
                string networkDetectionName = split[1];

                // A leading "ef" is dropped before the hex check. So "ef001122334455 lan0" gives
                // the Mac "001122334455".
                if (macAddress.StartsWith("ef"))
                {
                    macAddress = macAddress.Substring(2);
                }

                bool parsedSuccessfully = long.TryParse(
                    macAddress,
                    NumberStyles.HexNumber,
                    null,
                    out long mac);

                // An all-zero value is rejected by mac > 0. So is a 16-digit value with the top
                // bit set, which parses as a negative long. More than 16 hex digits fail TryParse.
                if (parsedSuccessfully && mac > 0)
                {
                    networkDetections.Add(new LinuxNetworkDetection
                    {
                        Name = networkDetectionName,
                        Mac = macAddress
                    });
                }
            }
        }
        catch (Exception exception)
        {
            Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Error, exception, "Error parsing lanscanmac output");
        }

        return networkDetections;
    }

    /// <summary>
    /// Builds one record per distinct first column. An address is read from the fourth column. Rows
    /// with a blank line or a "netid" header are skipped.
    /// </summary>
    public List<LinuxNetworkDetection> ParseNetstatNetworks(string commandResult)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug, "Parsing ip addr command");

        var networkDetections = new List<LinuxNetworkDetection>();
        try
        {
            foreach (string singleRow in commandResult.Split(['\n',]))
            {
                string trimmedRow = singleRow.Trim();
                if (string.IsNullOrWhiteSpace(trimmedRow) || trimmedRow.ToLowerInvariant().StartsWith("netid"))
                {
                    continue;
                }

                string[] columns = trimmedRow.Split([' ',], StringSplitOptions.RemoveEmptyEntries);
                string interfaceName = columns[0];

                // only include rows with 4 or more columns
                if (columns.Length < 4 || !IPAddress.TryParse(columns[3], out var address))
                {
                    continue;
                }

                // Rows for the same interface update one record. A later address of the same
                // family overwrites the earlier one, so only the last IPv4 and the last IPv6
                // address per interface remain.
                var networkDetection = networkDetections.FirstOrDefault(d => d.Name == interfaceName);
                if (networkDetection == null)
                {
                    networkDetection = new LinuxNetworkDetection { Name = interfaceName, };
                    networkDetections.Add(networkDetection);
                }

                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    networkDetection.Ip4 = address.ToString();
                }
                else if (address.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    networkDetection.Ip6 = address.ToString();
                }
            }
        }
        catch (Exception exception)
        {
            Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Error, exception, "Error parsing ip addr command");
        }

        return networkDetections;
    }

    public LinuxNetworkDetection ParseIfconfigWithInterfaceNameNetworks(string commandResult)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug,
            "Parsing ifconfig name, mask and broadcast info");

        try
        {
            string netmask = null;
            string broadcast = null;
            string[] chunksSplit = commandResult.Split([' ', '\t', '\n',], StringSplitOptions.RemoveEmptyEntries);
            // The loop stops one token early, so a keyword that is the final token has no value
            // and is ignored.
            for (int i = 0; i < chunksSplit.Length - 1; i++)
            {
                string currentChunk = chunksSplit[i];
                if (string.Equals(currentChunk, "netmask", StringComparison.InvariantCultureIgnoreCase))
                {
                    netmask = chunksSplit[i + 1];
                }

                if (string.Equals(currentChunk, "broadcast", StringComparison.InvariantCultureIgnoreCase))
                {
                    broadcast = chunksSplit[i + 1];
                }
            }

            if (!string.IsNullOrWhiteSpace(netmask) || !string.IsNullOrWhiteSpace(broadcast))
            {
                return new LinuxNetworkDetection
                {
                    Mask = netmask,
                    Broadcast = broadcast
                };
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Error, ex, "Error parsing ifconfig name, mask and broadcast info");
        }

        return null;
    }

    /// <summary>
    /// Returns the first space-separated column that the converter turns into a non-blank MAC.
    /// Column order decides which MAC wins. It returns null if no column converts or the converter
    /// throws.
    /// </summary>
    public string ParseArpMacInfo(string commandResult)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug, "Parsing arp output for mac");

        try
        {
            string[] columns = commandResult.Split(' ');
            foreach (string column in columns)
            {
                if (string.IsNullOrWhiteSpace(column))
                {
                    continue;
                }

                string mac = _converter.Convert(column);
                if (!string.IsNullOrWhiteSpace(mac))
                {
                    return mac;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Error, ex, "Error parsing arp output for mac");
        }

        return null;
    }

    /// <summary>
    /// Tries each line in turn. The trimmed line is split on dots and colons, each single-character
    /// part gets an "x" prefix, and the parts are rejoined with colons. The first candidate the
    /// converter accepts is returned. For example, "0.1a.2b.3.4c.5d" becomes "x0:1a:2b:x3:4c:5d"
    /// before conversion. All other text on the line becomes parts of the candidate too.
    /// </summary>
    public string ParseNetstatMacInfo(string commandResult)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug, "Parsing netstat output for mac");

        try
        {
            foreach (string s in commandResult.Split(['\n',]))
            {
                string[] split = s.Trim().Split(['.', ':',], StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < split.Length; j++)
                {
                    if (split[j].Length == 1)
                    {
                        split[j] = $"x{split[j]}";
                    }
                }

                string m1 = string.Join(":", split);

                string mac = _converter.Convert(m1);
                if (!string.IsNullOrWhiteSpace(mac))
                {
                    return mac;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Error, ex, "Error parsing netstat output for mac");
        }

        return null;
    }

    /// <summary>
    /// The comparison ignores case, so "GLOBAL" becomes "global". "link" and "site" gain a "-local"
    /// suffix. Null and any other value give null.
    /// </summary>
    private static string CorrectScopeValue(string scope)
    {
        string parsed = null;
        switch (scope?.ToLowerInvariant())
        {
            case "global":
                parsed = "global";
                break;
            case "host":
                parsed = "host";
                break;
            case "link":
                parsed = "link-local";
                break;
            case "site":
                parsed = "site-local";
                break;
            default:
                break;
        }

        return parsed;
    }

    /// <summary>
    /// Returns the first separator-delimited piece that does not contain "bp". The result is null
    /// only when every piece contains it. There is no catch here, so a null input throws to the
    /// caller.
    /// </summary>
    public string ParseIfconfigMacAddress(string commandResult, char separator)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug, "Parsing ifconfig macaddress");

        return commandResult.Split(separator).ToList().FirstOrDefault(item => !item.Contains("bp"));
    }

    public bool ParseAndMapDefaultGatewayFromIpRoute(string commandResult, List<LinuxNetworkDetection> networkDetections)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug, "Parsing default gateway from ip route output.");

        commandResult = commandResult.Trim();
        var routeRows = commandResult.Split('\n');
        bool parsed = false;

        // process each line and extract the gateway
        foreach (string row in routeRows)
        {
            // The split is on single spaces, so a double space shifts the columns and makes the
            // indexes point at the wrong words.
            var columns = row.Split(' ');

            // only include rows with 5 or more columns and that start with 'default'
            if (columns.Length < 5 || columns[0] != "default")
            {
                continue;
            }

            string gateway = columns[2];

            // add gateway to network detection with same interface name
            foreach (var networkDetection in networkDetections)
            {
                // Every record with that name is updated, not just the first. If several default
                // lines name the same interface, the last one wins.
                if (networkDetection.Name != columns[4])
                {
                    continue;
                }

                networkDetection.Gateway = gateway;
                parsed = true;
            }
        }

        return parsed;
    }

    /// <summary>
    /// Expects one trimmed line. The "gateway iface" layout is tried first, then the four-column
    /// one, which takes the gateway from column 1. The first matching record is updated.
    /// </summary>
    public bool ParseAndMapDefaultGatewayFromNetstatRn(string commandResult, List<LinuxNetworkDetection> networkDetections)
    {
        Logger.LogSection(LogSection.Linux_NetworkDetection, LogLevel.Debug, "Parsing default gateway from netstat output.");

        commandResult = commandResult.Trim();
        // Single-space split as in the ip route parser. A line with a line break inside keeps it
        // within a column.
        var columns = commandResult.Split([' ',]);

        // column format is "gateway iface"
        if (columns.Length >= 2)
        {
            var deviceNetworkDetection = networkDetections.FirstOrDefault(n => n.Name == columns[1]);
            if (deviceNetworkDetection != null)
            {
                deviceNetworkDetection.Gateway = columns[0];
                return true;
            }
        }

        // column format is "desination gateway flags iface"
        if (columns.Length >= 4)
        {
            // Only the first record with the matching name is updated, unlike the ip route parser,
            // which updates all of them.
            var deviceNetworkDetection = networkDetections.FirstOrDefault(n => n.Name == columns[3]);
            if (deviceNetworkDetection != null)
            {
                deviceNetworkDetection.Gateway = columns[1];
                return true;
            }
        }

        return false;
    }
}
