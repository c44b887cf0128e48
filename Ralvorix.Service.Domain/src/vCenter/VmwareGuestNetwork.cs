/*
 * Records one guest network adapter of a virtual machine, joined to it through VirtualMachineId.
 */
namespace Ralvorix.Service.Domain.vCenter
{
    public class VmwareGuestNetwork : IEntity
    {
        public VmwareGuestNetwork()
        {
        }

        public int Id { get; set; }

        public int VirtualMachineId { get; set; }

        public string Name { get; set; }

        public string DnsAddresses { get; set; }

        public string DomainName { get; set; }

        /// <summary>
        /// Nullable so that an unreported setting stays distinct from false.
        /// </summary>
        public bool? Ipv4DhcpEnabled { get; set; }

        public bool? Ipv6DhcpEnabled { get; set; }

        public string Ipv6Addresses { get; set; }

        public bool? IsConnected { get; set; }

        /// <summary>
        /// Mac and IpAddress supply the fallbacks that VirtualMachine uses when its own MacAddress
        /// or Ipv4Address is blank.
        /// </summary>
        public string Mac { get; set; }

        public string IpAddress { get; set; }

        public string SubnetMask { get; set; }
    }
}
