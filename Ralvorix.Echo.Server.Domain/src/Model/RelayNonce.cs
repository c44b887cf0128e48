/*
 * Stored nonce tied to a relay key with its creation time; MaxNonceLength gives the 64-character
 * bound.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class RelayNonce : EntityBase
    {
        public const int MaxNonceLength = 64;

        public Guid RelayKey { get; set; }

        public string Nonce { get; set; }

        public DateTime CreatedUtc { get; set; }
    }
}
