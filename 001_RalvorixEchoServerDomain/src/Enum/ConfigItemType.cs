using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum ConfigItemType
    {
        General = 0,
        Trigger = 1,
        RegistryKey = 2,
        SerialKey = 3,
        FileInfo = 4,
        Url = 5,
        LinuxFileScanningPath = 6,
        WaitTime = 7
    }
}
