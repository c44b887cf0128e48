/*
 * Match fields as bit flags 1, 2 and 4, so AssetUnique | Mac is 5.
 */
using System;

namespace Ralvorix.Service.Domain.Enums
{
    [Flags]
    public enum LsAgentExclusiveMatchField
    {
        None = 0,

        AssetUnique = 1,

        IpAddress = 1 << 1,

        Mac = 1 << 2
    }
}
