/*
 * Agent states numbered 0 to 4, with Undefined as the zero default.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum LsAgentStatus
    {
        Undefined = 0,
        Running = 1,
        Updating = 2,
        Removing = 3,
        NotScanned = 4
    }
}
