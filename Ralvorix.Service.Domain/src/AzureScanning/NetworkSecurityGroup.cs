/*
 * Describes a scanned network security group in a resource group, holding its security rules in a
 * list that starts empty.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class NetworkSecurityGroup : AzureBaseType, IHasResourceGroup
    {
        public NetworkSecurityGroup()
        {
            SecurityRules = new List<SecurityRule>();
        }

        /// <inheritdoc />
        public int ResourceGroupId { get; set; }


        public List<SecurityRule> SecurityRules { get; set; }
    }
}
