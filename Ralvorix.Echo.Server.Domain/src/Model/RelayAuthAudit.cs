/*
 * Audit entry for a relay authentication check, with string constants for its outcomes.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public static class RelayAuthOutcome
    {
        public const string GracePath = "GracePath";
        public const string Rejected = "Rejected";
        public const string Throttled = "Throttled";
        public const string WouldReject = "WouldReject";
    }

    public class RelayAuthAudit : EntityBase
    {
        /// <summary>
        /// 45 characters fits the longest textual IPv6 address, including the form with an embedded
        /// IPv4 tail.
        /// </summary>
        public const int MaxIpLength = 45;

        public Guid RelayKey { get; set; }

        public string OperationName { get; set; }

        /// <summary>
        /// Meant to hold one of the RelayAuthOutcome strings; as a plain string it accepts any
        /// value.
        /// </summary>
        public string Outcome { get; set; }

        public string Reason { get; set; }

        public string SocketPeerIp { get; set; }

        public string ClaimedIp { get; set; }

        public DateTime TimestampUtc { get; set; }
    }
}
