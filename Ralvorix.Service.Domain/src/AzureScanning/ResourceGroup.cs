/*
 * Gathers the scanned resources of one resource group under an asset and a subscription id:
 * virtual machines, network interfaces, security groups, networks and disks. The constructor makes
 * each of these five collections an empty list, so a new group can be filled without null checks.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class ResourceGroup : AzureBaseType
    {
        public ResourceGroup()
        {
            VirtualMachines = new List<AzureVirtualMachine>();
            NetworkInterfaces = new List<NetworkInterface>();
            NetworkSecurityGroups = new List<NetworkSecurityGroup>();
            Networks = new List<Network>();
            Disks = new List<Disk>();
        }

        public int AssetId { get; set; }
        public Asset Asset { get; set; }

        public List<AzureVirtualMachine> VirtualMachines { get; set; }

        public List<NetworkInterface> NetworkInterfaces { get; set; }

        /// <summary>
        ///     The subscription ID in azure.
        /// </summary>
        public string SubscriptionId { get; set; }

        public List<NetworkSecurityGroup> NetworkSecurityGroups { get; set; }

        public List<Network> Networks { get; set; }

        public List<Disk> Disks { get; set; }

        public DateTime? LastChanged { get; set; }
    }
}
