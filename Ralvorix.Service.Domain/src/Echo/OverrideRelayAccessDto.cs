/*
 * Result of overriding relay access: a success flag and message, plus the overridden relay key,
 * agent key and relay secret.
 */
using System;

namespace Ralvorix.Service.Domain.Echo
{
    public class OverrideRelayAccessDto
    {
        public bool Success{ get; set; }
        public string Message   { get; set; }
        public Guid OverriddenRelayKey { get; set; }
        public Guid AgentKey { get; set; }
        public string RelaySecret { get; set; }
    }
}
