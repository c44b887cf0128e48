/*
 * Linux software kinds; Apt and Other are aliases that share the values of Package and Unbundled.
 */
namespace Ralvorix.Service.Domain.Linux.Enums
{
    /// <summary>
    /// In nre_linuxsoftware.type
    /// </summary>
    public enum LinuxSoftwareType
    {
        Package = 1,
        Flatpak = 2,
        Snap = 3,
        Unbundled = 4,
        Apt = Package,
        Other = Unbundled
    }
}
