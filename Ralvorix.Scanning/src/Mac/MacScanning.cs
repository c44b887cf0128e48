/*
 * Builds one MacScanResult by asking the helper for the host's architecture and listed
 * system_profiler data types, then reading each wanted data type's item list as XML nodes.
 * GetValue reads a field by its child node name. The application list is extended from MacCommands
 * after the profiler items are mapped. The firewall section is requested on every call, whatever
 * data types are listed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Domain.Scanning.Enums;
using Ralvorix.Service.Logging;

namespace Ralvorix.Scanning.Mac
{
    using DataSource = Ralvorix.Service.Utilities.DataSource.DataSource;

    /// <summary>
    /// Scans the Mac that the data source runs commands on: the hardware overview and the
    /// applications from system_profiler, the applications system_profiler misses (cryptex
    /// volumes, Safari), and the firewall.
    /// </summary>
    public class MacScanning
    {
        private const string HardwareDataType = "SPHardwareDataType";
        private const string ApplicationsDataType = "SPApplicationsDataType";

        private readonly DataSource _dataSource;
        private readonly MacCommands _macCommands;
        private readonly IMacScanningHelperFunctions _helper;
        private readonly MacOsFirewallScanning _firewallScanning;

        public MacScanning(DataSource dataSource, MacCommands macCommands, IMacScanningHelperFunctions helper, MacOsFirewallScanning firewallScanning)
        {
            _dataSource = dataSource;
            _macCommands = macCommands;
            _helper = helper;
            _firewallScanning = firewallScanning;
        }

        /// <summary>
        /// A section whose data type the Mac does not list, or whose output cannot be read, stays
        /// null ("not collected").
        /// </summary>
        public MacScanResult ScanMacintoshLocal(IMac asset, ScanType scanType)
        {
            // The architecture is read first because the data type list and every item read take
            // it as an argument.
            var isArmArchitecture = _helper.IsArmArchitecture(_dataSource);
            // Names are trimmed so the exact Contains checks below still match when the helper
            // returns padded names.
            var dataTypes = _helper.GetDataTypes(_dataSource, isArmArchitecture).Select(dataType => dataType.Trim()).ToList();
            Logger.LogSection(LogSection.MacScanning, LogLevel.Debug, $"{scanType} scan of {_dataSource.ServerName}: {dataTypes.Count} data types", LoggingType.FileLogs);

            var result = new MacScanResult { AssetName = _dataSource.ServerName };
            if (dataTypes.Contains(HardwareDataType))
            {
                result.MacHwOverview = ReadHardwareOverview(GetItems(HardwareDataType, isArmArchitecture));
            }

            if (dataTypes.Contains(ApplicationsDataType))
            {
                result.MacApplicationList = ReadApplications(GetItems(ApplicationsDataType, isArmArchitecture));
            }

            result.MacFirewall = _firewallScanning.ProvideData(asset, _dataSource, _firewallScanning.DataType);
            return result;
        }

        private List<XmlNode> GetItems(string dataType, bool isArmArchitecture)
        {
            // The profiler's item list holds one dictionary per item, whose values are named after
            // their keys (MacParser drops a key's leading "_", so "_name" is read as "name").
            var itemLists = _helper.GetItemsFromDataType(_dataSource, dataType, isArmArchitecture);
            // Only the first item list is read; a null or empty answer gives null, which both
            // readers turn into a null section.
            return itemLists?.Count > 0 ? itemLists[0].ChildNodes.Cast<XmlNode>().ToList() : null;
        }

        private static MacHardwareOverview ReadHardwareOverview(List<XmlNode> items)
        {
            // Only the first item is read; any further items are ignored.
            var item = items?.FirstOrDefault();
            if (item == null)
            {
                return null;
            }

            return new MacHardwareOverview
            {
                MachineName = GetValue(item, "machine_name"),
                MachineModel = GetValue(item, "machine_model"),
                SerialNumber = GetValue(item, "serial_number")
            };
        }

        private List<MacApplication> ReadApplications(List<XmlNode> items)
        {
            if (items == null)
            {
                return null;
            }

            // Items with no name are dropped before mapping, so every application in the list has
            // a SoftwareName; each one passes through HandleRalvorixSoftware and its result is
            // what gets listed.
            var applications = items
                .Where(item => !string.IsNullOrWhiteSpace(GetValue(item, "name")))
                .Select(item => _macCommands.HandleRalvorixSoftware(new MacApplication
                {
                    SoftwareUni = new() { SoftwareName = GetValue(item, "name") },
                    Path = GetValue(item, "path"),
                    Version = GetValue(item, "version"),
                    Description = GetValue(item, "info")
                }))
                .ToList();

            // A cryptex application is appended only when MacParser.ContainsApplication reports it
            // absent from the list built so far.
            foreach (var application in _macCommands.DetectCryptexApplications())
            {
                if (!MacParser.ContainsApplication(applications, application))
                {
                    applications.Add(application);
                }
            }

            // The Spotlight query runs only when no Safari entry is already present, and a null
            // answer adds nothing.
            if (!MacParser.ContainsSafari(applications))
            {
                var safari = _macCommands.DetectSafariViaSpotlight();
                if (safari != null)
                {
                    applications.Add(safari);
                }
            }

            return applications;
        }

        private static string GetValue(XmlNode item, string name)
        {
            // Returns the InnerText of the first child whose name matches exactly, case included,
            // or null when no child has that name.
            return item.ChildNodes.Cast<XmlNode>().FirstOrDefault(node => node.Name == name)?.InnerText;
        }
    }
}
