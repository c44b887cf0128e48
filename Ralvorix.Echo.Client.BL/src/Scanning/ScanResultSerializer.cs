/*
 * Turns a scan result into a string. Windows results become an XML document built by hand, while
 * Linux, deprecated Linux and Mac results go to JSON through Newtonsoft.Json. Any other type is
 * logged as an error and gives an empty string. The XML path first writes a header of basic-scan
 * fields as value attributes. It then writes a Details element holding one section per detail
 * list, built by the generic ToXml helper, followed by the WMI sections. The agent version passed
 * to the constructor is kept and written into every Windows document.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;
using Ralvorix.Service.Utilities.Xml;
using Newtonsoft.Json;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    public class ScanResultSerializer
    {
        /// <summary>
        /// The interpolation on the AssetType line writes the member name, Windows, not its number
        /// 0.
        /// </summary>
        private enum AssetTypes
        {
            Windows = 0
        }

        /// <summary>
        /// Only the XML path reads this; the JSON output carries whatever the scan result object
        /// itself holds.
        /// </summary>
        private readonly string _lsAgentVersion;

        public ScanResultSerializer(string lsAgentVersion)
        {
            _lsAgentVersion = lsAgentVersion;
        }

        /// <summary>
        /// The case order sends WindowsScanResult to XML first. An unmatched type returns an empty
        /// string, so callers should treat empty as "nothing serialized" rather than as an empty
        /// document.
        /// </summary>
        public string SerializeScanResult(IComputerScanResult scanResult)
        {
            switch (scanResult)
            {
                case WindowsScanResult windowsScanResult:
                    return SerializeToXml(windowsScanResult);
                case LinuxScanResult _:
                case DeprecatedLinuxScanResult _:
                case MacScanResult _:
                    return SerializeToJson(scanResult);
                default:
                    Logger.Error($"Type {scanResult.GetType()} is not implemented yet.");
                    return string.Empty;
            }
        }

        /// <summary>
        /// The parameter is typed as the interface, but JsonConvert.SerializeObject works from the
        /// object's runtime type, so the concrete class's public properties are written.
        /// </summary>
        private string SerializeToJson(IComputerScanResult scanResult)
        {
            return JsonConvert.SerializeObject(scanResult);
        }

        private string SerializeToXml(WindowsScanResult windowsScanResult)
        {
            var builder = new StringBuilder();
            // BasicScan must be a WindowsScan. Otherwise the as-cast yields null and the first
            // field access below throws NullReferenceException.
            var basicScan = windowsScanResult.BasicScan as WindowsScan;
            builder.AppendLine("<?xml version=\"1.0\"?>");
            builder.AppendLine("<RALVORIX>");
            // Each value is placed between double quotes, so it passes through PrepareXmlValue
            // first. OSVersion and OSBuildnumber below are the exceptions and are concatenated
            // unchanged.
            builder.AppendLine("<Computer value=\"" + basicScan.Computername.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<Domain value=\"" + basicScan.Computerdomain.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<Userdomain value=\"" + basicScan.Userdomain.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<Username value=\"" + basicScan.Username.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<LoggedOnUserSID value=\"" + basicScan.LoggedOnUserSID.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<UserUpn value=\"" + basicScan.UserUpn.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<OScode value=\"" + basicScan.OScode.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<OSVersion value=\"" + basicScan.OSVersion + "\"/>");
            builder.AppendLine("<OSBuildnumber value=\"" + basicScan.OSBuildnumber + "\"/>");
            builder.AppendLine("<SP value=\"" + basicScan.WindowsServicepack.ToString().PrepareXmlValue() + "\"/>");
            // This is local time at the moment of serialization, not when the scan ran, written as
            // 14 digits from year down to second.
            builder.AppendLine("<Date value=\"" +
                               System.DateTime.Now.ToString("yyyyMMddHHmmss").PrepareXmlValue() +
                               "\"/>");
            builder.AppendLine("<Description value=\"" + basicScan.WindowsDescription.PrepareXmlValue() +
                               "\"/>");
            // Booleans are written as 1 or 0 rather than true or false.
            builder.AppendLine("<PartofDomain value=\"" +
                               (basicScan.PartOfDomain ? "1".PrepareXmlValue() : "0".PrepareXmlValue()) + "\"/>");
            builder.AppendLine("<MacAddress value=\"" + basicScan.MacAddress.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<Manufacturer value=\"" + basicScan.Manufacturer.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<Model value=\"" + basicScan.Model.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<SerialNumber value=\"" + basicScan.SerialNumber.PrepareXmlValue() + "\"/>");
            builder.AppendLine($"<AssetType value=\"{AssetTypes.Windows}\"/>");
            builder.AppendLine("<LsAgentVersion value=\"" + _lsAgentVersion.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<ComputerUnique value=\"" + basicScan.ComputerUnique.PrepareXmlValue() +
                               "\"/>");
            builder.AppendLine("<LastknownIP value=\"" + basicScan.LastknownIP.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<Uptime value=\"" + basicScan.Uptime.PrepareXmlValue() + "\"/>");
            // This is always written as the constant 0 and is not read from the scan.
            builder.AppendLine("<Fallback value=\"0\"/>");
            builder.AppendLine("<Bias value=\"" + basicScan.bias.PrepareXmlValue() + "\"/>");
            builder.AppendLine("<IsAzureAdJoined value=\"" +
                               (basicScan.IsAzureAdJoined
                                   ? "1".PrepareXmlValue()
                                   : "0".PrepareXmlValue()) + "\"/>");
            builder.AppendLine("<Details>");
            // The sections are appended in a fixed order. A null list adds nothing, so that
            // section is simply missing from the document.
            builder.Append(ToXml(windowsScanResult.SoftwareList, "SOFTWARE"));
            builder.Append(ToXml(windowsScanResult.ScanFileInfo, "FILES"));
            builder.Append(ToXml(windowsScanResult.RegistryInfo, "REGISTRY"));
            builder.Append(ToXml(windowsScanResult.SerialNumbers, "SERIALNUMBER"));
            builder.Append(ToXml(windowsScanResult.Monitors, "MONITOR"));
            builder.Append(ToXml(windowsScanResult.MappedDrives, "MAPPEDDRIVES"));
            builder.Append(ToXml(windowsScanResult.ActiveX, "IEACTIVEX"));
            builder.Append(ToXml(windowsScanResult.IeExtensions, "IEEXT"));
            builder.Append(ToXml(windowsScanResult.IeBars, "IEBARS"));
            builder.Append(ToXml(windowsScanResult.IeBrowserObjectHelpers, "IEBHO"));
            builder.Append(ToXml(windowsScanResult.UsersInGroup, "USERSINGROUP"));
            builder.Append(ToXml(windowsScanResult.UsbDevices, "USBDEVICES"));
            // Passing false here writes these items directly inside their section, without
            // numbered wrapper elements.
            builder.Append(ToXml(windowsScanResult.SharePermissions, "SHAREPERMISSIONS", false));
            builder.Append(ToXml(windowsScanResult.SqlServers, "SQLSERVER", false));
            builder.Append(ToXml(windowsScanResult.WindowsClusters, "WINDOWSCLUSTER", false));
            builder.Append(ToXml(windowsScanResult.WindowsClusterLogs, "WINDOWSCLUSTERLOG", false));
            builder.Append(ToXml(windowsScanResult.HyperVLogs, "HYPERVLOG", false));
            builder.Append(ToXml(windowsScanResult.WindowsCertificates, "WINDOWSCERTIFICATES", false));
            builder.Append(ToXml(windowsScanResult.FirewallRules, "FIREWALLRULES"));
            // Keys are cast to int, so sections come out in the numeric order of the key enum, not
            // in dictionary insertion order. Each element is named after the key's enum member
            // name.
            foreach (var wmiData in windowsScanResult.WmiData.OrderBy(x => (int)x.Key))
            {
                builder.Append(ToXml(wmiData.Value, wmiData.Key.ToString()));
            }

            builder.AppendLine("</Details>");
            builder.AppendLine("</RALVORIX>");
            var result = builder.ToString();

            return result;
        }

        /// <summary>
        /// This returns an empty string for a null list and only the open and close tags for an
        /// empty list. With the counter on, two items become
        /// &lt;l1&gt;…&lt;/l1&gt;&lt;l2&gt;…&lt;/l2&gt;. A null item still gets its empty wrapper,
        /// and the counter still advances, so the numbering matches list positions.
        /// </summary>
        private string ToXml<T>(List<T> collection, string xmlNodeName, bool useCounterBetweenItems = true) where T : IScanResult
        {
            if (collection == null)
                return string.Empty;
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("<" + xmlNodeName + ">");
            var count = 1;
            foreach (var item in collection)
            {
                if (useCounterBetweenItems)
                {
                    stringBuilder.AppendLine($"<l{count}>");
                }

                if (item != null)
                {
                    stringBuilder.Append(item.ToXml());
                }

                if (useCounterBetweenItems)
                {
                    stringBuilder.AppendLine($"</l{count}>");
                }
                // The counter advances even when wrappers are off; it is simply unused then.
                count++;
            }
            stringBuilder.AppendLine("</" + xmlNodeName + ">");
            var result = stringBuilder.ToString();
            return result;
        }
    }
}
