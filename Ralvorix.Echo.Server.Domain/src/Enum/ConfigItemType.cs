/*
 * Kinds of agent configuration item, numbered 0 to 7, from settings and triggers through scan
 * rules to wait time.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum ConfigItemType
    {
        AgentSettings = 0,
        Triggers = 1,
        ScanRegistry = 2,
        ScanBySerial = 3,
        ScanFile = 4,
        ScanUrl = 5,
        ScanLinuxFile = 6,
        WaitTime = 7
    }
}
