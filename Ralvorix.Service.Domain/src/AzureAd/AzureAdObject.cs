/*
 * Represents one directory object in a container, typed by AzureAdObjectType, with optional
 * device, group and user records and its group memberships in both directions.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureAd
{
    public sealed class AzureAdObject : IEntity
    {
        public int Id { get; set; }
        public AzureAdObjectType AzureAdObjectType { get; set; }

        public int AzureAdContainerId { get; set; }
        public AzureAdContainer AzureAdContainer { get; set; }

        /// <summary>
        /// These lists have no initializer, so they are null until assigned or loaded.
        /// </summary>
        public List<AzureAdGroupMembership> AzureAdParents { get; set; }
        public List<AzureAdGroupMembership> AzureAdChilds { get; set; }

        public AzureAdDevice AzureAdDevice { get; set; }
        public AzureAdGroup AzureAdGroup { get; set; }
        public AzureAdUser AzureAdUser { get; set; }


        public AzureAdObject()
        {
        }
    }
}
