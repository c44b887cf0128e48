/*
 * Blacklist entry for a relay key, with the date and reason for listing.
 */
using System;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class CompanyBlackList : EntityBase
    {
        public Guid RelayKey { get; set; }

        public DateTime BlackListedDate { get; set; }

        public string BlackListedReason { get; set; }
    }
}
