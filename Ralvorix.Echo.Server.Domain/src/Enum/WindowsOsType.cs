/*
 * Windows OS kinds, with Unknown as 2 rather than the zero default.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Enum
{
    public enum WindowsOsType
    {
        Workstation = 0,
        Server = 1,
        Unknown = 2
    }
}
