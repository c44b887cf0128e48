/*
 * Operating system families numbered from 1, so the default 0 matches no member.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum OperatingSystemFamily
    {
        Windows = 1,
        Mac = 2,
        Linux = 3
    }
}
