namespace Ralvorix.Service.Domain.Linux
{
    /// <summary>
    /// Where the SMBIOS tool of the scanned host lives (smbios on Solaris, dmidecode elsewhere),
    /// whether it runs with sudo, and how its output splits into one block per structure.
    /// </summary>
    public class SmbiosCommandsInfo
    {
        public string SmbiosCommandPath { get; set; }
        public string DmidecodeCommandPath { get; set; }
        public bool RunAsSudo { get; set; }
        // dmidecode starts each structure with "Handle 0x0004, DMI type 4, 48 bytes".
        public string DmidecodeCommandSplitPattern { get; set; } = @"Handle 0x[0-9A-Fa-f]+, DMI type";
        // smbios starts each structure with the "ID    SIZE TYPE" header.
        public string SmbiosCommandSplitPattern { get; set; } = @"ID\s+SIZE\s+TYPE";
    }
}
