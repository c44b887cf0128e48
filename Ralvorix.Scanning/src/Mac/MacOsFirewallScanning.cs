/*
 * Produces a MacFirewall record for an asset from system profiler output. ProvideData checks the
 * feature toggle. ScanAndParseFirewall then asks the helper for the XML items of the firewall data
 * type, and ParseFirewallInformationData reads the first item's first child: its direct children
 * give the global state, logging and stealth settings, and two named sub-nodes give application
 * and service rules. Any exception is logged and turns into null, as does a disabled toggle or
 * missing data, so callers must treat null as no result.
 */
using System;
using System.Xml;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Logging;
using Ralvorix.FeatureToggles;

namespace Ralvorix.Scanning.Mac
{
    using DataSource = Ralvorix.Service.Utilities.DataSource.DataSource;

    /// <summary>
    /// Class handling Mac OS Firewall Scanning
    /// </summary>
    public sealed class MacOsFirewallScanning : IMacOsFirewallScanning
    {
        /// <summary>
        /// Supplies the system profiler XML and the ARM check used to build the command.
        /// </summary>
        private readonly IMacScanningHelperFunctions _helper;

        /// <summary>
        /// Passing in the Helper
        /// </summary>
        public MacOsFirewallScanning(IMacScanningHelperFunctions macScanningHelperFunctions)
        {
            _helper = macScanningHelperFunctions;
        }

        /// <summary>
        /// Returns Firewall dataType as string
        /// </summary>
        public string DataType
        {
            // Passed to the helper as the system profiler data type to request.
            get { return Utf8Replace.EncodedStrings.E36; }
        }

        /// <summary>
        /// Provides Mac OS Firewall Data
        /// </summary>
        /// <returns>Extended Firewall data</returns>
        public MacFirewall ProvideData(IMac scanningAsset, DataSource source, string section)
        {
            // When the toggle is off, nothing is run on the asset; the skip is logged at debug
            // level.
            if (!FeatureTogglesProvider.IsFirewallRulesMacScanningEnabled)
            {
                Logger.LogSection(LogSection.FirewallScanning, LogLevel.Debug, Utf8Replace.EncodedStrings.E37, LoggingType.Performance);
                return null;
            }

            // Errors from running or parsing are logged and swallowed, so a failure and a disabled
            // toggle both return null.
            try
            {
                return ScanAndParseFirewall(source);
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.FirewallScanning, LogLevel.Error, ex, Utf8Replace.EncodedStrings.E38, LoggingType.Performance);
            }

            return null;
        }

        private MacFirewall ScanAndParseFirewall(DataSource dataSource)
        {
            // The ARM check runs first and decides the command form; the profiler call is made
            // without sudo.
            var xmldata = _helper.GetItemsFromDataType(dataSource, DataType, _helper.IsArmArchitecture(dataSource), false);
            return ParseFirewallInformationData(xmldata);
        }

        private MacFirewall ParseFirewallInformationData(XmlNodeList xmlNodeList)
        {
            try
            {
                // XmlNodeList's indexer returns null for an out-of-range index, so a null list, an
                // empty list and an item with no children all end here with null.
                var firstChild = xmlNodeList?[0]?.FirstChild;
                if (firstChild == null)
                {
                    return null;
                }

                // Only direct children are matched by name, ignoring case. If a name repeats, the
                // last value wins, and settings that are absent keep their defaults.
                var firewallInformation = GetFirewallInformation(firstChild.ChildNodes);

                PopulateApplicationRules(firewallInformation, firstChild);
                PopulateServiceRules(firewallInformation, firstChild);
                return firewallInformation;
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.FirewallScanning, LogLevel.Error, ex, Utf8Replace.EncodedStrings.E39 + ex.Message);
            }

            return null;
        }

        private MacFirewall GetFirewallInformation(XmlNodeList xmlNodeList)
        {
            var firewallInformation = new MacFirewall();
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                if (xmlNode.Name.Equals(Utf8Replace.EncodedStrings.E40, StringComparison.InvariantCultureIgnoreCase))
                {
                    firewallInformation.GlobalState = xmlNode.InnerText;
                }
                else if (xmlNode.Name.Equals(Utf8Replace.EncodedStrings.E42, StringComparison.InvariantCultureIgnoreCase))
                {
                    firewallInformation.LoggingEnabled = xmlNode.InnerText;
                }
                else if (xmlNode.Name.Equals(Utf8Replace.EncodedStrings.E43, StringComparison.InvariantCultureIgnoreCase))
                {
                    firewallInformation.StealthEnabled = xmlNode.InnerText;
                }
            }
            return firewallInformation;
        }

        /// <summary>
        /// Children are read as one flat sequence: a node with the name marker sets the current
        /// name, and every other node adds a rule with that name and its own text as state. For
        /// example, [name 'A', value 'on', name 'B', value 'off'] yields (A, on) and (B, off). A
        /// value that comes before any name gets an empty name.
        /// </summary>
        private static void PopulateApplicationRules(MacFirewall macFirewall, XmlNode node)
        {
            var applicationRulesNode = node.SelectSingleNode(Utf8Replace.EncodedStrings.E44);
            if (applicationRulesNode?.ChildNodes == null || applicationRulesNode.ChildNodes.Count <= 0)
            {
                return;
            }

            var name = string.Empty;
            foreach (XmlNode childNode in applicationRulesNode.ChildNodes)
            {
                if (childNode.Name == Utf8Replace.EncodedStrings.E45)
                {
                    name = childNode.InnerText;
                }
                else
                {
                    macFirewall.ApplicationRules.Add(new ApplicationRule { Name = name, State = childNode.InnerText });
                }
            }
        }

        /// <summary>
        /// Works like PopulateApplicationRules on a different sub-node; enumerating the node itself
        /// walks its child nodes just as ChildNodes does.
        /// </summary>
        private static void PopulateServiceRules(MacFirewall macFirewall, XmlNode node)
        {
            var serviceRulesNode = node.SelectSingleNode(Utf8Replace.EncodedStrings.E46);
            if (serviceRulesNode?.ChildNodes == null || serviceRulesNode.ChildNodes.Count <= 0)
            {
                return;
            }

            var name = string.Empty;
            foreach (XmlNode childNode in serviceRulesNode)
            {
                if (childNode.Name == Utf8Replace.EncodedStrings.E45)
                {
                    name = childNode.InnerText;
                }
                else
                {
                    macFirewall.ServiceRules.Add(new ServiceRule { Name = name, State = childNode.InnerText });
                }
            }
        }
    }
}
