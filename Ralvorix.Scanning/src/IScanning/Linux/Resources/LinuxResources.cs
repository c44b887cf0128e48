namespace Ralvorix.IScanning.Linux.Resources
{
    /// <summary>
    /// Texts the Linux scan matches against: the HTTP titles of VMware management appliances.
    /// </summary>
    public static class LinuxResources
    {
        public static string WithHostRrd_VMware_Platform => "VMware Platform";
        public static string WithHostRrd_VMware_Appliance => "VMware Appliance";
    }
}
