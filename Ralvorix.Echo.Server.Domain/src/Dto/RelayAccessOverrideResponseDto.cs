/*
 * Response to an access override: access flag, message and the previous install-state GUID.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Dto
{
    public class RelayAccessOverrideResponseDto
    {
        public bool Echoaccess { get; set; }

        public string Message { get; set; }

        public Guid InstallStateOld { get; set; }
    }
}
