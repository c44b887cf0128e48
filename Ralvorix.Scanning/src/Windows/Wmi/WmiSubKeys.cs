/*
 * Holds the WMI namespace paths used as connection scopes, such as the cluster namespace that
 * WmiWindowsClusterNodeManager opens. Each path is a static readonly string, and three of them are
 * built by joining a suffix onto another field.
 */
namespace Ralvorix.Scanning.Windows.Wmi
{
    public static class WmiSubKeys
    {
        /// <summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/aa394603.aspx"/>
        /// </summary>
        public static readonly string CimV2 = @"root\CIMV2";

        /// <summary>
        /// <see cref="http://msdn.microsoft.com/en-us/library/aa826521.aspx"/>
        /// </summary>
        public static readonly string Wmi = @"root\WMI";

        /// <summary>
        /// The older and newer security-center namespaces are kept as separate fields, so callers
        /// pick one explicitly.
        /// </summary>
        public static readonly string SecurityCenter = @"root\SecurityCenter"; 
        
        public static readonly string SecurityCenter2 = @"root\SecurityCenter2";
        
        /// <summary>
        /// Resolves to root\CIMV2\Security\MicrosoftTPM.
        /// </summary>
        public static readonly string MicrosoftTPM = CimV2 + @"\Security\MicrosoftTPM";
        
        /// <summary>
        /// Static readonly fields initialize in the order they are written, so CimV2 must stay
        /// above this line. If CimV2 were still null here, the concatenation would give just the
        /// bare suffix.
        /// </summary>
        public static readonly string MicrosoftVolumeEncryption = CimV2 + @"\Security\MicrosoftVolumeEncryption";

        public static readonly string Virtualization = @"root\Virtualization";

        public static readonly string VirtualizationV2 = @"root\virtualization\v2";

        /// <summary>
        /// The casing of these paths varies, which works because WMI matches namespace names
        /// without regard to case.
        /// </summary>
        public static readonly string SqlServer = @"Root\Microsoft\SqlServer";

        public static readonly string SqlServer2000 = @"Root\MicrosoftSqlServer";

        public static readonly string WindowsCluster = @"root\MSCLUSTER";

        public static readonly string Default = @"root\default";

        public static readonly string Cmm = @"root\ccm";
        
        /// <summary>
        /// Depends on Cmm being declared above it, for the same initialization-order reason as the
        /// CimV2-based paths.
        /// </summary>
        public static readonly string CmmClientSdk = Cmm + @"\ClientSDK";
        
        public static readonly string Sms = @"root\sms";
    }
}
