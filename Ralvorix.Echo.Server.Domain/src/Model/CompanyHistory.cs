/*
 * History entry for a company event, with string constants naming the event types.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public static class CompanyHistoryType
    {
        public const string Created = "CREATED";
        public const string Enabled = "ENABLED";
        public const string Disabled = "DISABLED";
        public const string Override = "OVERRIDE";
    }

    public class CompanyHistory : EntityBase
    {
        public Guid CompanyId { get; set; }
        /// <summary>
        /// Meant to hold one of the CompanyHistoryType strings; as a plain string it accepts any
        /// value.
        /// </summary>
        public string Type { get; set; }
        public Guid? OverriddenCompanyId { get; set; }
        public string LicenseKeyHash { get; set; }
        public Guid? AgentKey { get; set; }
        public DateTime TimestampUtc { get; set; }
    }
}
