/*
 * Holds scan data for one VMware virtual machine, tied to an asset and optionally to a host record
 * through HostID and vmwareHost. Every property is a plain public get/set, and nothing is checked
 * or computed on assignment. ToXml writes only the host name and last-change time as a small XML
 * fragment, and ToString returns Name.
 */
using System;
using System.Globalization;
using System.Text;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Service.Domain.Vmware
{
    public class VmwareGuest : IScanResult
    {
        public VmwareGuest()
        {
        }

        public int Id { get; set; }
        public int AssetId { get; set; }
        public Asset Asset { get; set; }
        public VmwareInfo vmwareHost { get; set; }
        public int? HostID { get; set; }
        public int? DatastoreClusterDrsVmOverrideID { get; set; }

        public string Name { get; set; }

        public decimal? Memory { get; set; }

        public string IsRunning { get; set; }

        public DateTime? LastChanged { get; set; }

        public int? ToolsRunningStatus { get; set; }

        public string ToolsVersion { get; set; }

        public int? ToolsVersionStatus { get; set; }

        public int? ToolsStatus { get; set; }

        public int? CpuCount { get; set; }

        public string MacAddress { get; set; }

        public string InternalKey { get; set; }

        public string EsxiKey { get; set; }

        public DateTime? BootTime { get; set; }

        public string GuestKey { get; set; }

        public string GuestFullName { get; set; }

        public string HostName { get; set; }

        public string Version { get; set; }

        public string Ipv4Address { get; set; }

        public int? NumEthernetCards { get; set; }

        public int? NumVirtualDisks { get; set; }

        public string Uuid { get; set; }

        public string InstanceUuid { get; set; }

        public long UnsharedStorage { get; set; }

        public int? AssetType { get; set; }

        /// <summary>
        /// The opening tag is passed to the StringBuilder constructor, and the empty AppendLine
        /// ends that line. Child elements are indented by tab characters inside the literals, and
        /// each AppendLine uses Environment.NewLine, so line endings follow the platform.
        /// </summary>
        public string ToXml()
        {
            var stringBuilder = new StringBuilder("<VmwareGuest>");
            stringBuilder.AppendLine();
            stringBuilder.AppendLine("	<HostName>" + XmlUtils.PrepareXmlValue(HostName) + "</HostName>");
            // LastChanged is nullable, so ?. passes null to PrepareXmlValue when no time is
            // recorded. When a time is present, invariant culture keeps the text in MM/dd/yyyy
            // HH:mm:ss form whatever the server culture.
            stringBuilder.AppendLine("	<LastChanged>" + XmlUtils.PrepareXmlValue(LastChanged?.ToString(CultureInfo.InvariantCulture)) +
                                     "</LastChanged>");
            stringBuilder.AppendLine("</VmwareGuest>");
            return stringBuilder.ToString();
        }

        public override string ToString()
        {
            // Name may be unset, in which case ToString returns null.
            return Name;
        }
    }
}
