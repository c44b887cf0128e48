/*
 * Network interface variant that adds, to the shared interface fields, its own list of
 * VmssNetworkInterfaceIpConfiguration entries, which starts empty.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class VmssNetworkInterface : NetworkInterfaceBase
    {
        public VmssNetworkInterface()
        {
            IpConfigurations = new List<VmssNetworkInterfaceIpConfiguration>();
        }

        /// <summary>
        ///     Gets the IP configurations.
        /// </summary>
        public List<VmssNetworkInterfaceIpConfiguration> IpConfigurations { get; set; }
    }
}
