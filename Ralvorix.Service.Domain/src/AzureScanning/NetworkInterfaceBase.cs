using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.AzureScanning
{
    /// <summary>
    /// Fields common to machine and scale-set interfaces; DNS lists are stored as separator-joined
    /// strings.
    /// </summary>
    public abstract class NetworkInterfaceBase : AzureBaseType
    {
        protected NetworkInterfaceBase()
        {
            // Setting these through the properties also fills the stored string fields.
            DnsServers = new List<string>();
            AppliedDnsServers = new List<string>();
        }

        /// <summary>
        ///     Gets a value indicating whether this is the primary NIC attached to an Azure Virtual Machine.
        /// </summary>
        public bool IsPrimaryNetworkInterface { get; set; }

        /// <summary>
        ///     Gets a value indicating whether NIC enabled for accelerated networking fastpath.
        /// </summary>
        public bool IsAcceleratedNetworkingEnabled { get; set; }

        /// <summary>
        ///     Gets a value indicating whether ip forwarding is enabled for this network interface.
        /// </summary>
        public bool IsIpForwardingEnabled { get; set; }

        /// <summary>
        ///     Gets the network interface's internal DNS name label.
        /// </summary>
        public string InternalDnsNameLabel { get; set; }

        /// <summary>
        ///     Gets the network interface's internal FQDN.
        /// </summary>
        public string InternalFqdn { get; set; }

        /// <summary>
        ///     Gets the network interface's internal domain name suffix.
        /// </summary>
        public string InternalDomainNameSuffix { get; set; }

        /// <summary>
        ///     Gets the MAC address of this network interface.
        /// </summary>
        public string MacAddress { get; set; }

        /// <summary>
        /// Each list and its stored string are rewritten together by their setters; changing the
        /// list in place does not update the string.
        /// </summary>
        private string _dnsServersInternal;
        private List<string> _dnsServers;
        /// <summary>
        ///     Gets the DNS servers.
        /// </summary>
        [NotMapped]
        public List<string> DnsServers
        {
            get { return _dnsServers; }
            set
            {
                _dnsServers = value;
                _dnsServersInternal = MappingHelpers.GetStringFromList(_dnsServers, ListSeparator);
            }
        }

        /// <summary>
        /// Stored form of DnsServers; setting it replaces the list with a new one parsed from the
        /// text.
        /// </summary>
        public string DnsServersInternal
        {
            get { return _dnsServersInternal; }
            set
            {
                _dnsServersInternal = value;
                _dnsServers = MappingHelpers.GetListFromString(_dnsServersInternal, ListSeparator);
            }
        }

        private string _appliedDnsServersInternal;
        private List<string> _appliedDnsServers;
        /// <summary>
        ///     Gets a list of DNS servers IP addresses applied to Azure Virtual Machine. If AppliedDnsServers has values, it
        ///     will reflect the value in DnsServers in Azure Virtual Machine upon the instance level configuration.
        /// </summary>
        [NotMapped]
        public List<string> AppliedDnsServers
        {
            get { return _appliedDnsServers; }
            set
            {
                _appliedDnsServers = value;
                _appliedDnsServersInternal = MappingHelpers.GetStringFromList(_appliedDnsServers, ListSeparator);
            }
        }

        /// <summary>
        /// Stored form of AppliedDnsServers; setting it replaces the list the same way.
        /// </summary>
        public string AppliedDnsServersInternal
        {
            get { return _appliedDnsServersInternal; }
            set
            {
                _appliedDnsServersInternal = value;
                _appliedDnsServers = MappingHelpers.GetListFromString(_appliedDnsServersInternal, ListSeparator);
            }
        }

        /// <summary>
        ///     Gets the network security group of this network interface.
        /// </summary>
        public NetworkSecurityGroup NetworkSecurityGroup { get; set; }
        /// <summary>
        /// Null when no security group is attached.
        /// </summary>
        public int? NetworkSecurityGroupId { get; set; }
    }
}
