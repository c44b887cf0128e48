using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum TriggerType
    {
        FullScan = 0,
        PartialScan = 1,
        Event = 2
    }
}
