/*
 * Represents one address on a network interface, tagged with an AwsIpAddressType.
 */
using System;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Utilities;

namespace Ralvorix.Service.Domain.AWS.EC2
{
    public class IpAddress : IEntity
    {
        public IpAddress()
        {

        }

        /// <summary>
        /// Sets address, type and timestamp at once. The parameterless constructor leaves Type at
        /// the enum default.
        /// </summary>
        public IpAddress(string ip, AwsIpAddressType type, DateTime lastChanged)
        {
            Ip = ip;
            Type = type;
            LastChanged = lastChanged;
        }

        public int Id { get; set; }
        public int AwsNetworkInterfaceId { get; set; }
        public string Ip { get; set; }
        public AwsIpAddressType Type { get; set; }
        /// <summary>
        /// A string view of Type. Reading returns the enum name, and writing parses through
        /// EnumHelper.ParseEnum, so both properties share one stored value.
        /// </summary>
        public string TypeString { get => Type.ToString(); set => Type = EnumHelper.ParseEnum<AwsIpAddressType>(value); }
        public DateTime LastChanged { get; set; }
    }
}
