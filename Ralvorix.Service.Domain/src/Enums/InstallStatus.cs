/*
 * Install flags, None 0 and UnknownLicenseAdded 1, combinable with bitwise OR.
 */
using System;

namespace Ralvorix.Service.Domain.Enums
{
    [Flags]
    public enum InstallStatus
    {
#pragma warning disable CS1591
        None = 0,
        UnknownLicenseAdded = 1
#pragma warning restore CS1591
    }
}
