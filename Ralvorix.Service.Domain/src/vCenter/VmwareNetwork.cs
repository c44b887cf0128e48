/*
 * Describes a network on a host or asset: its key, name, type, speed, MTU and addresses. The copy
 * constructor duplicates an existing record's values without its database identity.
 */
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain.vCenter
{
    public class VmwareNetwork : IEntity
    {
        public VmwareNetwork()
        {
        }

        /// <summary>
        /// Copies every value except Id and HostId, so the copy starts unsaved and not tied to a
        /// host.
        /// </summary>
        public VmwareNetwork(VmwareNetwork network)
        {
            AssetId = network.AssetId;
            InternalKey = network.InternalKey;
            Name = network.Name;
            NetworkType = network.NetworkType;
            Ipv6Addresses = network.Ipv6Addresses;
            Speed = network.Speed;
            Mtu = network.Mtu;
            Mac = network.Mac;
            IpAddress = network.IpAddress;
            SubnetMask = network.SubnetMask;
        }

        public int Id { get; set; }

        public int? HostId { get; set; }

        public int? AssetId { get; set; }

        public string InternalKey { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Defaults to the enum's zero value, not null.
        /// </summary>
        public NetworkType? NetworkType { get; set; } = 0;

        public string Ipv6Addresses { get; set; }

        public int? Speed { get; set; }

        public int? Mtu { get; set; }

        public string Mac { get; set; }

        public string IpAddress { get; set; }

        public string SubnetMask { get; set; }
    }
}
