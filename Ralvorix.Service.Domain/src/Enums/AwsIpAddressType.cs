/*
 * IP address families, with IpV4 as 0 and IpV6 as 1.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum AwsIpAddressType
    {
        IpV4,
        IpV6
    }
}
