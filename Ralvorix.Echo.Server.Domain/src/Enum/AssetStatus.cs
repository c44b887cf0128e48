/*
 * Asset states with explicit values: disabled 0, enabled 1, deleted 2.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum AssetStatus
    {
        Disabled = 0,
        Enabled = 1,
        Deleted = 2
    }
}
