/*
 * Update kinds numbered from 1, so the default 0 names none of them.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum UpdateItem
    {
        Enabled = 1,
        Deleted = 2,
        Group = 3
    }
}
