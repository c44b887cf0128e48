/*
 * Groups the Azure AD objects and group memberships of one tenant, together with its organization
 * record.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureAd
{
    public class AzureAdContainer : IEntity
    {
        public AzureAdContainer()
        {
        }

        public int Id { get; set; }
        public Guid TenantId { get; set; }
        /// <summary>
        /// Both lists start empty, so adding items needs no null check.
        /// </summary>
        public List<AzureAdObject> AzureAdObjects { get; set; } = new List<AzureAdObject>();

        public List<AzureAdGroupMembership> AzureAdGroupMemberships { get; set; } =
            new List<AzureAdGroupMembership>();

        public AzureAdOrganization AzureAdOrganization { get; set; }
    }
}
