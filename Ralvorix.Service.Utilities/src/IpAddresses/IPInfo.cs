using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;

namespace Ralvorix.Service.Utilities.IpAddresses
{
    public class IPInfo
    {
        private string _macAddress;
        private string _ipAddress;
        private string _mask;
        private string _hostname = string.Empty;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public IPInfo()
        {
            // default constructor
        }

        /// <summary>
        /// Constructor with data
        /// </summary>
        /// <param name="macAddress"></param>
        /// <param name="ipAddress"></param>
        public IPInfo(string macAddress, string ipAddress)
        {
            MacAddress = macAddress;
            IpAddress = ipAddress;
        }
        /// <summary>
        /// MAC Address
        /// </summary>
        public string MacAddress
        {
            get => _macAddress;
            set => _macAddress = value;
        }

        /// <summary>
        /// IP Address
        /// </summary>
        public string IpAddress
        {
            get => _ipAddress;
            set => _ipAddress = value;
        }

        /// <summary>
        /// Subnet Mask
        /// </summary>
        public string Mask
        {
            get => _mask;
            set => _mask = value;
        }

        /// <summary>
        /// Host Name
        /// </summary>
        public string HostName
        {
            // The lookup is lazy and its result cached, but an empty result is retried on every
            // read, so an unresolvable address costs a DNS call each time.
            get
            {
                if (string.IsNullOrEmpty(_hostname))
                {
                    try
                    {
                        // No server name is passed, so only the "name equals the address" check
                        // filters the result.
                        _hostname = IpTools.GetDnsNameForIpAddressExcludeScanServerName(IpAddress);
                    }
                    catch
                    {
                        _hostname = string.Empty;
                    }
                }

                return _hostname;
            }
        }

        #region Public Methods

        /// <summary>
        /// this will return an IPInfo object pertaining to the mac address.
        /// </summary>
        /// <param name="macAddress">mac address in the format of xx:xx:xx:xx:xx:xx</param>
        /// <returns></returns>
        public static IPInfo GetIpInfo(string macAddress) => GetIpInfo().Where(ipInfo => ipInfo.MacAddress == macAddress).FirstOrDefault();

        /// <summary>
        /// this will return an IPInfo object pertaining to the mac address.
        /// </summary>
        /// <param name="ipInfo">opening list from GetIpInfo()</param>
        /// <param name="macAddress">mac address in the format of xx:xx:xx:xx:xx:xx</param>
        /// <returns></returns>
        public static IPInfo GetIpInfo(List<IPInfo> ipInfo, string macAddress) => ipInfo.Where(ipInfoForLan => ipInfoForLan.MacAddress == macAddress).Select(ipInfoForLan => ipInfoForLan).FirstOrDefault();

        /// <summary>
        /// Get a list of all IP addresses and their associated MAC addresses from the machine.
        /// </summary>
        /// <returns></returns>
        public static List<IPInfo> GetIpInfo()
        {
            try
            {
                string[] toks;
                List<IPInfo> ipInfo = new List<IPInfo>();
                // Splitting on both '\n' and '\r' yields empty entries for CRLF output; those are
                // skipped below.
                foreach (string line in GetARPResult().Split(new[] { '\n', '\r' }))
                {
                    if (!string.IsNullOrEmpty(line))
                    {
                        toks = line.Split(new[] { ' ', '\t' }).Where(str => str != string.Empty).ToArray();
                        // Only lines with exactly three tokens (address, MAC, type) count as
                        // entries; header lines have a different token count.
                        if (toks.Count() == 3)
                        {
                            // The MAC is normalised from "aa-bb-.." to upper-case colon form so it
                            // matches the xx:xx format callers pass in.
                            ipInfo.Add(new IPInfo(toks[1].Replace('-', ':').ToUpperInvariant(), toks[0]));
                        }
                    }
                }

                return ipInfo;
            }
            catch (Exception ex)
            {
                throw new Exception("IPInfo.GetIPInfo failed.  Check manual.", ex);
            }
        }

        /// <summary>
        /// This will return an IP address for a mac address
        /// </summary>
        /// <param name="macAddress">string must contain the mac address in the form of xx:xx:xx:xx:xx:xx</param>
        /// <returns></returns>
        public static string GetIpAddress(string macAddress) => GetIpInfo().Where(info => info.MacAddress == macAddress).Select(info => info.IpAddress).FirstOrDefault() ?? string.Empty;

        /// <summary>
        /// Runs the arp command and returns the original stdOut.
        /// </summary>
        /// <returns></returns>
        public static string GetARPResult()
        {
            Process p = null;
            string outputLines = string.Empty;
            try
            {
                // arp.exe is run from the Windows system folder, so this only works on Windows.
                p = Process.Start(new ProcessStartInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "system32\\arp.exe"), "-a")
                {
                    CreateNoWindow = true,
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                });

                // Output is read to the end before closing so the child cannot block on a full
                // pipe.
                outputLines = p.StandardOutput.ReadToEnd();

                p.Close();
            }
            catch (Exception ex)
            {
                throw new Exception("IPInfo.GetARPResult failed.  Check module.", ex);
            }
            finally
            {
                // Close may run twice on success; the second call is for the failure path.
                p?.Close();
            }

            return outputLines;
        }

        /// <summary>
        /// Converts from a CIDR value to a proper subnet mask value
        /// </summary>
        /// <param name="cidr"></param>
        /// <example> IPInfo.PrefixToSubnetmask(24) = 255.255.255.0</example>
        /// <returns>string value representing subnet mask</returns>
        public static string PrefixToSubnetmask(int cidr)
        {
            // Valid for cidr 0 to 32; e.g. 24 gives shift 8 and mask 0xFFFFFF00.
            int shift = 32 - cidr;
            long bitmask = ((1L << cidr) - 1) << shift;
            // Keeps only the low 32 bits; for cidr 32 the shift of 0 leaves 0xFFFFFFFF.
            bitmask &= 0xffffffff;

            // IPAddress(long) reads the value in network order, so the host-order mask is
            // byte-swapped first.
            uint submask = (uint)System.Net.IPAddress.HostToNetworkOrder((int)bitmask);

            IPAddress Subnetmask = new IPAddress(submask);
            return Subnetmask.ToString();
        }
        #endregion
    }
}
