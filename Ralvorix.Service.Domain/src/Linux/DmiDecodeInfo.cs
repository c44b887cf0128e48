/*
 * Defines, for each SMBIOS section, which entries are kept and the name each is stored under, by
 * filling SMBiosItem tables inherited from LinuxSMBiosInfo. The constructor sets the split routine
 * and builds the BIOS, system, boot-status, base-board, memory-controller and enclosure tables
 * once per object. Processor, memory-module and memory-device tables instead come from overridden
 * factory methods that build a new table on every call. Three private lookup dictionaries feed the
 * enclosure's indexed fields. Field initializers run before the constructor body, so these
 * dictionaries exist by the time the enclosure table refers to them.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Linux
{
    public class DmiDecodeInfo : LinuxSMBiosInfo
    {
        /// <summary>
        /// Lookup table for the enclosure's "Asset Tag" indexed field. Every key maps to identical
        /// text except "Unknown", which maps to "None"; for example, "Socket AM3" stays "Socket
        /// AM3". The $ strings have no placeholders, so each value is a constant. The dictionary
        /// uses the default ordinal comparer, so keys match only with exact case. A repeated key
        /// would make Add throw when the object is constructed.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, string> upgradeValues = new System.Collections.Generic.Dictionary<string, string>()
        {
            {
                "Unknown",
                $"None"
            },
            {
                "Other",
                $"Other"
            },
            {
                "Unlocked",
                $"Unlocked"
            },
            {
                "Daughter Board",
                $"Daughter Board"
            },
            {
                "ZIF Socket",
                $"ZIF Socket"
            },
            {
                "Replaceable Piggy Back",
                $"Replaceable Piggy Back"
            },
            {
                "None",
                $"None"
            },
            {
                "LIF Socket",
                $"LIF Socket"
            },
            {
                "Slot 1",
                $"Slot 1"
            },
            {
                "Slot 2",
                $"Slot 2"
            },
            {
                "370-pin Socket",
                $"370-pin Socket"
            },
            {
                "Slot A",
                $"Slot A"
            },
            {
                "Slot M",
                $"Slot M"
            },
            {
                "Socket 423",
                $"Socket 423"
            },
            {
                "Socket A (Socket 462)",
                $"Socket A (Socket 462)"
            },
            {
                "Socket 478",
                $"Socket 478"
            },
            {
                "Socket 754",
                $"Socket 754"
            },
            {
                "Socket 940",
                $"Socket 940"
            },
            {
                "Socket 939",
                $"Socket 939"
            },
            {
                "Socket mPGA604",
                $"Socket mPGA604"
            },
            {
                "Socket LGA771",
                $"Socket LGA771"
            },
            {
                "Socket LGA775",
                $"Socket LGA775"
            },
            {
                "Socket S1",
                $"Socket S1"
            },
            {
                "Socket AM2",
                $"Socket AM2"
            },
            {
                "Socket F (1207)",
                $"Socket F (1207)"
            },
            {
                "Socket LGA1366",
                $"Socket LGA1366"
            },
            {
                "Socket G34",
                $"Socket G34"
            },
            {
                "Socket AM3",
                $"Socket AM3"
            },
        };
        /// <summary>
        /// Lookup table for the enclosure's "Type" indexed field, which the constructor pairs with
        /// the default "Unknown". It holds five keys, matched case-sensitively like the other
        /// tables.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, string> typeValues = new System.Collections.Generic.Dictionary<string, string>()
        {
            {
                "Unknown",
                $"None"
            },
            {
                "Other",
                $"Other"
            },
            {
                "Add-in Card",
                $"Unlocked"
            },
            {
                "Front Panel Board",
                $"Daughter Board"
            },
            {
                "Back Panel Board",
                $"ZIF Socket"
            },
        };
        /// <summary>
        /// Single-entry lookup table for the enclosure's "Contained Elements" field. The
        /// constructor gives that field the default false.ToString(), which is the text "False".
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<string, string> containedElementValues = new System.Collections.Generic.Dictionary<string, string>()
        {
            {
                "No",
                $"True"
            },
        };

        /// <summary>
        /// Each assignment below replaces the inherited property with a table built here. Keys that
        /// recur across sections, such as "Manufacturer" or "Serial Number", live in separate
        /// SMBiosItem instances, so they do not collide.
        /// </summary>
        public DmiDecodeInfo()
        {
            // Installs DmiSplit as the split member before any table is built; it is the only
            // state set here that is not a table.
            split = DmiSplit;
            // BIOS table. Each key is paired with an SMBiosField whose first argument is usually
            // the same text. The exception is "Characteristics", which is stored under "Features".
            // Every entry passes 150 as the second argument.
            BiosBiosInfo = new SMBiosItem()
            {
                {
                    "Address",
                    new SMBiosField(
                        "Address",
                        150)
                },
                {
                    "BIOS Revision",
                    new SMBiosField(
                        "BIOS Revision",
                        150)
                },
                {
                    "Characteristics",
                    new SMBiosField(
                        "Features",
                        150)
                },
                {
                    "First Free Segment Address",
                    new SMBiosField(
                        "First Free Segment Address",
                        150)
                },
                {
                    "Last Free Segment Address",
                    new SMBiosField(
                        "Last Free Segment Address",
                        150)
                },
                {
                    "Release Date",
                    new SMBiosField(
                        "Release Date",
                        150)
                },
            };
            // System table with seven keys, each paired with a field of the same name and the
            // value 150.
            SystemInfo = new SMBiosItem()
            {
                {
                    "Family",
                    new SMBiosField(
                        "Family",
                        150)
                },
                {
                    "Manufacturer",
                    new SMBiosField(
                        "Manufacturer",
                        150)
                },
                {
                    "Product Name",
                    new SMBiosField(
                        "Product Name",
                        150)
                },
                {
                    "Serial Number",
                    new SMBiosField(
                        "Serial Number",
                        150)
                },
                {
                    "SKU Number",
                    new SMBiosField(
                        "SKU Number",
                        150)
                },
                {
                    "UUID",
                    new SMBiosField(
                        "UUID",
                        150)
                },
                {
                    "Version",
                    new SMBiosField(
                        "Version",
                        150)
                },
            };
            // Boot status holds a single key, "Boot Up State", stored under the same name with
            // 150.
            BootStatus = new SMBiosItem()
            {
                {
                    "Boot Up State",
                    new SMBiosField(
                        "Boot Up State",
                        150)
                },
            };
            // Base-board table with six keys. Each is stored under its own name, and all pass 50
            // instead of the 150 used in the BIOS and system tables.
            BaseBoardInfo = new SMBiosItem()
            {
                {
                    "Manufacturer",
                    new SMBiosField(
                        "Manufacturer",
                        50)
                },
                {
                    "Product Name",
                    new SMBiosField(
                        "Product Name",
                        50)
                },
                {
                    "Serial Number",
                    new SMBiosField(
                        "Serial Number",
                        50)
                },
                {
                    "Version",
                    new SMBiosField(
                        "Version",
                        50)
                },
                {
                    "Asset Tag",
                    new SMBiosField(
                        "Asset Tag",
                        50)
                },
                {
                    "Type",
                    new SMBiosField(
                        "Type",
                        50)
                },
            };
            // Memory-controller table, where the second argument varies by entry: 50 for the two
            // error fields, 20 for interleave, 10 for the two maximum sizes and 100 for supported
            // speeds and memory types.
            MemoryControllerInfo = new SMBiosItem()
            {
                {
                    "Error Detecting Method",
                    new SMBiosField(
                        "Error Detecting Method",
                        50)
                },
                {
                    "Error Correcting Capabilities",
                    new SMBiosField(
                        "Error Correcting Capabilities",
                        50)
                },
                {
                    "Supported Interleave",
                    new SMBiosField(
                        "Supported Interleave",
                        20)
                },
                {
                    "Current Interleave",
                    new SMBiosField(
                        "Current Interleave",
                        20)
                },
                {
                    "Maximum Memory Module Size",
                    new SMBiosField(
                        "Maximum Memory Module Size",
                        10)
                },
                {
                    "Maximum Total Memory Size",
                    new SMBiosField(
                        "Maximum Total Memory Size",
                        10)
                },
                {
                    "Supported Speeds",
                    new SMBiosField(
                        "Supported Speeds",
                        100)
                },
                {
                    "Supported Memory Types",
                    new SMBiosField(
                        "Supported Memory Types",
                        100)
                },
            };
            // Enclosure table that mixes plain SMBiosField entries with SMBiosIndexedField
            // entries. Manufacturer takes 450; serial number, height and version take 300. Each
            // indexed field gets a lookup dictionary and a default text: "Contained Elements" uses
            // containedElementValues with "False", "Type" uses typeValues with "Unknown", and
            // "Asset Tag" uses upgradeValues with "Unknown".
            Enclosure = new SMBiosItem()
            {
                {
                    "Manufacturer",
                    new SMBiosField(
                        "Manufacturer",
                        450)
                },
                {
                    "Serial Number",
                    new SMBiosField(
                        "Serial Number",
                        300)
                },
                {
                    "Height",
                    new SMBiosField(
                        "Height",
                        300)
                },
                {
                    "Version",
                    new SMBiosField(
                        "Version",
                        300)
                },
                {
                    "Contained Elements",
                    new SMBiosIndexedField(
                        "Contained Elements",
                        containedElementValues,
                        false.ToString())
                },
                {
                    "Type",
                    new SMBiosIndexedField(
                        "Type",
                        typeValues,
                        "Unknown")
                },
                {
                    "Asset Tag",
                    new SMBiosIndexedField(
                        "Asset Tag",
                        upgradeValues,
                        "Unknown")
                },
            };
        }

        /// <summary>
        /// Builds a new processor table, with new field objects, on every call, so separate results
        /// never share entries. Three keys are stored under other names: "Core Count" as "Cores",
        /// "Serial Number" as "Serial number" with a lower-case n, and "Socket Designation" as
        /// "Name". All twelve entries pass 200.
        /// </summary>
        public override SMBiosItem newProcessorInfo()
        {
            return new SMBiosItem()
            {
                {
                    "Asset Tag",
                    new SMBiosField(
                        "Asset Tag",
                        200)
                },
                {
                    "Core Count",
                    new SMBiosField(
                        "Cores",
                        200)
                },
                {
                    "Core Enabled",
                    new SMBiosField(
                        "Core Enabled",
                        200)
                },
                {
                    "Family",
                    new SMBiosField(
                        "Family",
                        200)
                },
                {
                    "Manufacturer",
                    new SMBiosField(
                        "Manufacturer",
                        200)
                },
                {
                    "Max Speed",
                    new SMBiosField(
                        "Max Speed",
                        200)
                },
                {
                    "Serial Number",
                    new SMBiosField(
                        "Serial number",
                        200)
                },
                {
                    "Signature",
                    new SMBiosField(
                        "Signature",
                        200)
                },
                {
                    "Socket Designation",
                    new SMBiosField(
                        "Name",
                        200)
                },
                {
                    "Status",
                    new SMBiosField(
                        "Status",
                        200)
                },
                {
                    "Thread Count",
                    new SMBiosField(
                        "Thread Count",
                        200)
                },
                {
                    "Version",
                    new SMBiosField(
                        "Version",
                        200)
                },
            };
        }

        /// <summary>
        /// Returns a new memory-module table on every call. "Installed Size" is stored as "Used
        /// Size", "Bank Connections" as "Connection" and "Socket Designation" as "Name". Bank
        /// Connections and Status pass 50; the rest pass 20.
        /// </summary>
        public override SMBiosItem newMemoryModuleInfo()
        {
            return new SMBiosItem()
            {
                {
                    "Error Status",
                    new SMBiosField(
                        "Error Status",
                        20)
                },
                {
                    "Speed",
                    new SMBiosField(
                        "Speed",
                        20)
                },
                {
                    "Installed Size",
                    new SMBiosField(
                        "Used Size",
                        20)
                },
                {
                    "Type",
                    new SMBiosField(
                        "Type",
                        20)
                },
                {
                    "Bank Connections",
                    new SMBiosField(
                        "Connection",
                        50)
                },
                {
                    "Status",
                    new SMBiosField(
                        "Status",
                        50)
                },
                {
                    "Socket Designation",
                    new SMBiosField(
                        "Name",
                        20)
                },
            };
        }

        /// <summary>
        /// Returns a new memory-device table on every call, with twelve entries that all pass 20.
        /// "Memory Type Details" is stored as "Features" and "Total Width" as "Width"; the other
        /// keys keep their own names.
        /// </summary>
        public override SMBiosItem newMemoryDeviceInfo()
        {
            return new SMBiosItem()
            {
                {
                    "Manufacturer",
                    new SMBiosField(
                        "Manufacturer",
                        20)
                },
                {
                    "Memory Type Details",
                    new SMBiosField(
                        "Features",
                        20)
                },
                {
                    "Part Number",
                    new SMBiosField(
                        "Part Number",
                        20)
                },
                {
                    "Rank",
                    new SMBiosField(
                        "Rank",
                        20)
                },
                {
                    "Serial Number",
                    new SMBiosField(
                        "Serial Number",
                        20)
                },
                {
                    "Speed",
                    new SMBiosField(
                        "Speed",
                        20)
                },
                {
                    "Total Width",
                    new SMBiosField(
                        "Width",
                        20)
                },
                {
                    "Type",
                    new SMBiosField(
                        "Type",
                        20)
                },
                {
                    "Bank Locator",
                    new SMBiosField(
                        "Bank Locator",
                        20)
                },
                {
                    "Locator",
                    new SMBiosField(
                        "Locator",
                        20)
                },
                {
                    "Array Handle",
                    new SMBiosField(
                        "Array Handle",
                        20)
                },
                {
                    "Size",
                    new SMBiosField(
                        "Size",
                        20)
                },
            };
        }
    }
}
