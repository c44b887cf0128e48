/*
 * Trigger run modes, numbered from once (0) to monthly (4).
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum ExecutionMode
    {
        Once = 0,
        Interval = 1,
        Daily = 2,
        Weekly = 3,
        Monthly = 4
    }
}
