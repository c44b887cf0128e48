/*
 * Request carrying a license key and install-state GUID for an access override.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Dto
{
    public class RelayAccessOverrideRequestDto
    {
        public string LicenseKey { get; set; }

        public Guid InstallState { get; set; }
    }
}
