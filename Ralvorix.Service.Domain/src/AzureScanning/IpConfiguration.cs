using System.Linq;

namespace Ralvorix.Service.Domain.AzureScanning
{
    /// <summary>
    /// Shared IP settings for interface, subnet and scale-set configurations; only derived types
    /// can be created.
    /// </summary>
    public class IpConfiguration : AzureBaseType
    {
        protected IpConfiguration()
        {
        }

        /// <summary>
        /// Copy constructor that leaves Id at zero, so the copy can be stored as a new row. Tags
        /// are copied into a new dictionary so the two objects never share one; null tags stay null
        /// and are stored as an empty string.
        /// </summary>
        protected IpConfiguration(IpConfiguration ipconfig)
        {
            AzureId = ipconfig.AzureId;
            Region = ipconfig.Region;
            Name = ipconfig.Name;
            ProvisioningState = ipconfig.ProvisioningState;
            Tags = ipconfig.Tags?.ToDictionary(pair => pair.Key, pair => pair.Value);
            PrivateIpAddress = ipconfig.PrivateIpAddress;
            PrivateIpAddressVersion = ipconfig.PrivateIpAddressVersion;
            PrivateIpAllocationMethod = ipconfig.PrivateIpAllocationMethod;
            PublicIpAddress = ipconfig.PublicIpAddress;
            PublicIpAddressVersion = ipconfig.PublicIpAddressVersion;
            PublicIpAllocationMethod = ipconfig.PublicIpAllocationMethod;
            Fqdn = ipconfig.Fqdn;
            ReverseFqdn = ipconfig.ReverseFqdn;
            LeafDomainLabel = ipconfig.LeafDomainLabel;
            IsPrimary = ipconfig.IsPrimary;
            IdleTimeoutInMinutes = ipconfig.IdleTimeoutInMinutes;
            HasAssignedLoadBalancer = ipconfig.HasAssignedLoadBalancer;
        }

        /// <summary>
        ///     Gets the private IP address.
        /// </summary>
        public string PrivateIpAddress { get; set; }

        /// <summary>
        ///     Gets the IP version used for the private IP allocated for this network interface.
        /// </summary>
        public string PrivateIpAddressVersion { get; set; }

        /// <summary>
        ///     Gets the IP allocation method for the private IP.
        /// </summary>
        public string PrivateIpAllocationMethod { get; set; }

        /// <summary>
        ///     Gets the public IP address associated with this network interface.
        /// </summary>
        public string PublicIpAddress { get; set; }

        /// <summary>
        ///     Gets the IP version used for the public IP allocated for this network interface.
        /// </summary>
        public string PublicIpAddressVersion { get; set; }

        /// <summary>
        ///     Gets the IP allocation method for the public IP.
        /// </summary>
        public string PublicIpAllocationMethod { get; set; }

        /// <summary>
        ///     Gets the FQDN of the public IP associated with this network interface.
        /// </summary>
        public string Fqdn { get; set; }

        /// <summary>
        ///     Gets the reverse FQDN of the public IP associated with this network interface.
        /// </summary>
        public string ReverseFqdn { get; set; }

        /// <summary>
        ///     Gets the private DNS domain label of the network interface.
        /// </summary>
        public string LeafDomainLabel { get; set; }

        /// <summary>
        ///     Gets a value indicating whether this is the primary private IP configuration for this network interface.
        /// </summary>
        public bool IsPrimary { get; set; }

        /// <summary>
        ///     Gets the idle timeout setting in minutes for the public IP.
        /// </summary>
        public int IdleTimeoutInMinutes { get; set; }

        /// <summary>
        ///     Gets whether the network interface has an assigned load balancer.
        /// </summary>
        public bool HasAssignedLoadBalancer { get; set; }
    }
}
