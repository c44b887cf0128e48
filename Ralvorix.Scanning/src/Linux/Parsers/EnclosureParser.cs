using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Linux.Parsers
{
    /// <summary>
    /// Builds enclosure records from dmidecode or smbios output. Chassis type and security status
    /// become numeric codes, and 0 means the text had no match, ignoring case.
    /// </summary>
    public class EnclosureParser : IEnclosureParser
    {
        /// <summary>
        /// This dictionary represents the possible enclosure types that come from the parsed DMIDECODE command.
        /// This is a best case dictionary since there are multiple possible presentations of the output against which
        /// this dictionary cannot be used without a considerable amount of non-trivial regex work
        /// </summary>
        private readonly Dictionary<string, int> _enclosureChassisTypeDictionary = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            {"other", 1},
            {"unknown", 2},
            {"desktop", 3},
            {"low-profile desktop", 4},
            {"pizza box", 5},
            {"mini tower", 6},
            {"tower", 7},
            {"portable", 8},
            {"laptop", 9},
            {"notebook", 10},
            {"hand held", 11},
            {"docking station", 12},
            {"all in one", 13},
            {"sub notebook", 14},
            {"space-saving", 15},
            {"lunch box", 16},
            {"main server chassis", 17},
            {"expansion chassis", 18},
            {"subchassis", 19},
            {"bus expansion chassis", 20},
            {"peripheral chassis", 21},
            {"raid chassis", 22},
            {"rack mount chassis", 23},
            {"sealed-case pc", 24},
            {"multi-system", 25},
            {"compact pci\n1^|\n", 26},
            {"advanced tca", 27},
            {"blade", 28}
        };

        /// <summary>
        /// This dictionary represents the possible security statuses that come from the parsed DMIDECODE command.
        /// Similarly to the chassis type dictionary, this is a bestcase dictionary that only works partially
        /// </summary>
        private readonly Dictionary<string, int> _enclosureSecurityStatusDictionary = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            {"other", 1},
            {"unknown", 2},
            {"none", 3},
            {"external interface locked out", 4},
            {"external interface enabled", 5}
        };

        #region Public Methods

        public LinuxEnclosure ParseEnclosureFromDemidecode(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxParsers, LogLevel.Debug, "Parsing enclosure information with DMIDECODE command");
            string[] lines = commandResult.Split('\n');
            var enclosure = new LinuxEnclosure
            {
                Manufacturer = lines.FindValue("Manufacturer:", ':'),
                SmBiosAssetTag = lines.FindValue("Asset Tag:", ':'),
                Serial = lines.FindValue("Serial Number:", ':'),
                Version = lines.FindValue("Version:", ':'),
                LockPresent = lines.FindValue("Lock:", ':') == "Present",
                SecurityStatus = _enclosureSecurityStatusDictionary.TryGetValue(lines.FindValue("Security Status:", ':'), out int enclosureSecurityStatus) ? enclosureSecurityStatus : 0,
                ChassisTypes = _enclosureChassisTypeDictionary.TryGetValue(lines.FindValue("Type:", ':'), out int enclosureStatus) ? enclosureStatus : 0
            };
            return enclosure;
        }

        public LinuxEnclosure ParseEnclosureFromSmbios(string commandResult)
        {
            Logger.LogSection(LogSection.LinuxParsers, LogLevel.Debug, "Parsing enclosure information with SMBIOS command");
            string[] lines = commandResult.Split('\n');
            var enclosure = new LinuxEnclosure
            {
                Manufacturer = lines.FindValue("Manufacturer:", ':'),
                SmBiosAssetTag = lines.FindValue("Asset Tag:", ':'),
                Serial = lines.FindValue("Serial Number:", ':'),
                Version = lines.FindValue("Version:", ':'),
                LockPresent = lines.FindValue("Element Lock:", ':') == "Present" || lines.FindValue("Element Lock:", ':') == "ENCLOSURE LOCK IS Enabled", 
                SecurityStatus = _enclosureSecurityStatusDictionary.TryGetValue(lines.FindValue("Security Status:", ':'), out int enclosureSecurityStatus) ? enclosureSecurityStatus : 0,
                ChassisTypes = _enclosureChassisTypeDictionary.TryGetValue(lines.FindValue("Chassis:", ':'), out int enclosureStatus) ? enclosureStatus : 0
            };
            return enclosure;
        }

        #endregion
    }
}
