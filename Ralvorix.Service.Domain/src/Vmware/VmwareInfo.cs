/*
 * Holds scan data for one VMware host, tied to an asset: hardware, BIOS, CPU, network, power and
 * connection details. All properties are plain public get/set with no checks. ToXml writes only
 * the host name and last-change time in the same fragment shape as the guest record, and ToString
 * returns HostName.
 */
using System;
using System.Globalization;
using System.Text;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Service.Domain.Vmware
{
    public class VmwareInfo : IScanResult
    {
        public VmwareInfo()
        {
        }

        public int Id { get; set; }
        public int AssetId { get; set; }
        public Asset Asset { get; set; }

        public string Version { get; set; }
        public string BiosVersion { get; set; }
        public DateTime? BiosDate { get; set; }
        /// <summary>
        /// LastChanged is not nullable, so a record that never had it set holds DateTime.MinValue,
        /// and ToXml still writes that value out.
        /// </summary>
        public DateTime LastChanged { get; set; }

        public int? numCpuCores { get; set; }
        public int? numCpuPkgs { get; set; }
        public int? numCpuThreads { get; set; }

        public string HostName { get; set; }
        public string InternalKey { get; set; }
        public int? DatacenterId { get; set; }
        public int? EsxiClusterId { get; set; }

        public bool? AdminDisabled { get; set; }
        public string DnsAddresses { get; set; }

        public string DefaultGateway { get; set; }

        public string DomainName { get; set; }
        public bool? Dhcp { get; set; }

        public string ConnectionState { get; set; }
        public string PowerState { get; set; }
        public DateTime? BootTime { get; set; }
        public long? UpTime { get; set; }

        public long? HostMaxVirtualDiskCapacity { get; set; }

        public string IpAddress { get; set; }
        public int? Port { get; set; }

        public string SslThumbprint { get; set; }

        public string ManagementServerIp { get; set; }
        public string Vendor { get; set; }
        public string Model { get; set; }

        public string Uuid { get; set; }

        public int? MemorySize { get; set; }

        public string CpuModel { get; set; }

        public int? CpuMhz { get; set; }

        public string CpuPackagesDescriptions { get; set; }

        public int? NumNics { get; set; }

        public int? NumHbas { get; set; }

        public string Serial { get; set; }

        /// <summary>
        /// Builds the opening tag, tab-indented children and closing tag, each ended with
        /// Environment.NewLine.
        /// </summary>
        public string ToXml()
        {
            var stringBuilder = new StringBuilder("<VmwareInfo>");
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("	<HostName>" + XmlUtils.PrepareXmlValue(HostName) + "</HostName>");
            // No null check is needed here because LastChanged always has a value. Invariant
            // culture writes it as MM/dd/yyyy HH:mm:ss on every machine.
            stringBuilder.AppendLine("	<LastChanged>" + XmlUtils.PrepareXmlValue(LastChanged.ToString(CultureInfo.InvariantCulture)) +
                                        "</LastChanged>");
            stringBuilder.AppendLine("</VmwareInfo>");
            return stringBuilder.ToString();
        }

        public override string ToString()
        {
            // Returns null when HostName has not been set.
            return HostName;
        }
    }
}
