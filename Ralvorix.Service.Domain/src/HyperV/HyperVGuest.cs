/*
 * Describes one Hyper-V guest as a scan result. It renders the name, enabled state, health state,
 * last-change time and instance ID as a small hypervguest XML element, and ToString gives the
 * name.
 */
using System;

namespace Ralvorix.Service.Domain.HyperV
{
    public class HyperVGuest : IScanResult
    {
        public int Id { get; set; }

        public int AssetId { get; set; }

        public Asset Asset { get; set; }

        public string Name { get; set; }

        public int? EnabledState { get; set; } = 0;

        public int? HealthState { get; set; } = 0;

        public DateTime LastChanged { get; set; }

        public int? Memory { get; set; }

        public string InstanceId { get; set; }

        public int? GuestAssetId { get; set; }

        /// <summary>
        /// String fields pass through PrepareXmlValue, while the two state numbers are interpolated
        /// directly, so a null state becomes an empty element. LastChanged uses the invariant
        /// culture so the text does not vary with the machine's locale. Id, AssetId, Memory and
        /// GuestAssetId are not written.
        /// </summary>
        public string ToXml()
        {
            var xml = new System.Text.StringBuilder("<hypervguest>");

            xml.AppendLine();
            xml.AppendLine("\t<name>" + Utilities.Xml.XmlUtils.PrepareXmlValue(Name) + "</name>");
            xml.AppendLine($"\t<enabledstate>{EnabledState}</enabledstate>");
            xml.AppendLine($"\t<healthstate>{HealthState}</healthstate>");
            xml.AppendLine("\t<lastchanged>" + Utilities.Xml.XmlUtils.PrepareXmlValue(LastChanged.ToString(System.Globalization.CultureInfo.InvariantCulture)) + "</lastchanged>");
            xml.AppendLine("\t<instanceid>" + Utilities.Xml.XmlUtils.PrepareXmlValue(InstanceId) + "</instanceid>");

            xml.AppendLine("</hypervguest>");

            return xml.ToString();

        }

        public override string ToString()
        {
            return Name;
        }
    }
}
