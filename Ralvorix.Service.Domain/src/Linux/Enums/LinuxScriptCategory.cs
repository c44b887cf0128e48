/*
 * Linux script categories; their implicit values zero to three follow declaration order.
 */
namespace Ralvorix.Service.Domain.Linux.Enums
{
    public enum LinuxScriptCategory
    {
        harddiskInfo,
        hostname,
        systemInfo,
        hardwareInfo
    }
}
