/*
 * Result of a relay access override: success flag, message, the overridden relay key, agent key
 * and relay secret.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Dto
{
    public class OverrideRelayAccessDto
    {
        public bool Success { get; set; }

        public string Message { get; set; }

        public Guid OverriddenRelayKey { get; set; }

        public Guid AgentKey { get; set; }

        public string RelaySecret { get; set; }
    }
}
