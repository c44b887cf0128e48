/*
 * Row for one network interface of an asset: Name, LinkEncap, Mac, Ip4 with Broadcast and Mask,
 * Ip6 with Scope, Gateway and State, all kept as text.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxNetworkDetection : IEntity
    {
        public LinuxNetworkDetection()
        {
        }
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string Name { get; set; }
        public string LinkEncap { get; set; }
        public string Mac { get; set; }
        public string Ip4 { get; set; }
        public string Broadcast { get; set; }
        public string Mask { get; set; }
        public string Ip6 { get; set; }
        public string Scope { get; set; }
        public string Gateway { get; set; }
        public string State { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
        /// <summary>
        /// QDisc, Master, Mtu and Group come after Asset. Mtu is the only numeric one, an int? that
        /// stays null when no MTU is set.
        /// </summary>
        public string QDisc { get; set; }
        public string Master { get; set; }
        public int? Mtu { get; set; }
        public string Group { get; set; }
    }
}
