/*
 * Lists every credential kind, each with a Description string that serves as its display name. The
 * first four take their values from CredentialFamily, so casting a family gives the matching type.
 * Numbers 9 and 17 are unassigned, and None (0) is the default.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Utilities.Credentials
{
    // Please do not rename the display name without first checking the use of these strings in Core
    public enum CredentialType
    {
        [Description("None selected")]
        None = 0,

        [Description("Windows")]
        Windows = (int)CredentialFamily.Windows,

        [Description("SNMP (v1/v2)")]
        Snmp = (int)CredentialFamily.Snmp,

        [Description("SSH")]
        SSH = (int)CredentialFamily.SSH,

        [Description("VMware")]
        Vmware = (int)CredentialFamily.Vmware,

        [Description("SNMP (v3)")]
        SnmpV3 = 5,

        [Description("SSHCertificate")]
        SshCertificate = 6,

        [Description("vCenter")]
        VCenter = 7,

        [Description("Citrix")]
        Citrix = 8,

        [Description("AWS")]
        Aws = 10,

        [Description("Azure")]
        Azure = 11,

        [Description("Office 365")]
        Office365 = 12,

        [Description("Intune")]
        Intune = 13,

        [Description("Chrome OS")]
        ChromeOs = 14,

        [Description("VMware Workspace One UEM (AirWatch)")]
        VMwareWorkspaceOneUem = 15,

        [Description("SCCM")]
        Sccm = 16,

        [Description("Microsoft Cloud Service")]
        MicrosoftCloudService = 18,

        [Description("LAPS")]
        Laps = 19,
    }
}
