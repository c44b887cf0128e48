/*
 * Trigger kinds: full scan 0, scheduled 1, on probe 2.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum TriggerType
    {
        FullScan = 0,
        Scheduled = 1,
        OnProbe = 2
    }
}
