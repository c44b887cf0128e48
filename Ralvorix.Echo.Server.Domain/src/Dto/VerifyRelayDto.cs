/*
 * Relay verification result: an accessibility verdict and a message, plus a nullable agent key and
 * a relay secret.
 */
using System;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Dto
{
    public class VerifyRelayDto
    {
        public RelayAccessibilty RelayAccessibilty { get; set; }

        public string Message { get; set; }

        public Guid? AgentKey { get; set; }

        public string RelaySecret { get; set; }
    }
}
