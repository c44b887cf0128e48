/*
 * Configuration item kinds numbered 0 to 6 in declared order.
 */
namespace Ralvorix.Service.Domain.Echo
{
    public enum ConfigItemType
    {
        General,
        Trigger,
        RegistryKey,
        SerialKey,
        FileInfo,
        Url,
        LinuxFileScanningPath
    }
}
