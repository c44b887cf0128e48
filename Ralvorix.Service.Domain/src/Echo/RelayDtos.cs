/*
 * Relay data carriers: an immutable key-and-secret pair that is set only through its constructor,
 * and a mutable verification result holding the accessibility state, a message, an optional agent
 * key and the secret.
 */
using Ralvorix.Service.Domain.Enums;
using System;

namespace Ralvorix.Service.Domain.Echo
{
    public sealed class RelayCredential
    {
        public RelayCredential(Guid relayKey, string secret)
        {
            RelayKey = relayKey;
            Secret = secret;
        }

        public Guid RelayKey { get; }
        public string Secret { get; }
    }

    public class VerifyRelayDto
    {
        public RelayAccessibilty RelayAccessibility { get; set; }

        public string Message { get; set; }

        public Guid? AgentKey { get; set; }

        public string RelaySecret { get; set; }
    }
}
