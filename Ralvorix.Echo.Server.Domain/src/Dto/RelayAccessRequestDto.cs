/*
 * Request carrying a license key and install-state GUID to ask for access.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Dto
{
    public class RelayAccessRequestDto
    {
        public string LicenseKey { get; set; }

        public Guid InstallState { get; set; }
    }
}
