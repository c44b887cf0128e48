/*
 * Describes a scanned virtual network in a resource group, with its subnets (the list starts
 * empty) and two protection flags.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class Network : AzureBaseType, IHasResourceGroup
    {
        public Network()
        {
            Subnets = new List<Subnet>();
        }

        /// <inheritdoc />
        public int ResourceGroupId { get; set; }

        public List<Subnet> Subnets { get; set; }

        public bool IsDdosProtectionEnabled { get; set; }
        public bool IsVmProtectionEnabled { get; set; }
    }
}
