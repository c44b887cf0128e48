/*
 * Checks address classification, numeric and broadcast helpers in IpTools, MAC text normalisation,
 * and how MacAddressCollection skips empty entries.
 */
using Ralvorix.Service.Utilities.Collections.Chains;
using Ralvorix.Service.Utilities.IpAddresses;
using Ralvorix.Service.Utilities.MacAddresses;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class NetworkAddressTests
    {
        [Fact]
        public void IpToolsClassifyAddressRanges()
        {
            Assert.True(IpTools.IsPrivateIp("172.31.0.9") && IpTools.IsPrivateIp("fd00::1"));
            Assert.False(IpTools.IsPrivateIp("172.32.0.9"));
            Assert.True(IpTools.IsPublicIp("203.0.113.7"));
            Assert.True(IpTools.IsLoopBack("127.0.0.2") && IpTools.IsLoopBack("::1"));
            // fe80::/10 runs through febf, so febf::1 is still link-local.
            Assert.True(IpTools.IsLinkLocal("169.254.3.4") && IpTools.IsLinkLocal("febf::1"));
            Assert.False(IpTools.IpNotReserved("169.254.3.4"));
            Assert.True(IpTools.IsCgnat("100.127.255.255"));
            Assert.False(IpTools.IsCgnat("100.128.0.0"));
            // Malformed text, an octet over 255 and null each give false rather than an exception.
            Assert.False(IpTools.IsPublicIp("not-an-ip") || IpTools.IsLoopBack("300.1.1.1") || IpTools.IsCgnat(null));
        }

        [Fact]
        public void IpNumbersMasksAndBroadcasts()
        {
            // The result pads each octet to three digits and joins them (069 133 121 012), not a
            // 32-bit value; IPv6 gives null.
            Assert.Equal(69133121012L, IpTools.IPtoIPnumeric("69.133.121.12"));
            Assert.Null(IpTools.IPtoIPnumeric("2001:db8::1"));
            Assert.True(IpTools.IsIpInIpRange("10.0.1.5", "10.0.0.0", "10.0.255.255"));
            Assert.False(IpTools.IsIpInIpRange("10.1.0.0", "10.0.0.0", "10.0.255.255"));
            Assert.Equal("255.255.240.0", IPInfo.PrefixToSubnetmask(20));
            Assert.Equal("192.168.15.255", IpTools.GetBroadcastAddress("192.168.1.10/20", null).ToString());
            Assert.Equal("10.1.255.255", IpTools.GetBroadcastAddress("10.1.2.3", "FFFF0000").ToString());
            // A bare "8" is not taken as a mask, so no broadcast address is returned.
            Assert.Null(IpTools.GetBroadcastAddress("127.0.0.1", "8"));
        }

        [Fact]
        public void MacAddressesAreNormalisedOrRefused()
        {
            // Surrounding spaces are trimmed, dots are accepted as separators, and hex is
            // upper-cased and joined with colons.
            Assert.Equal("00:1B:63:84:45:E6", new MacAddressConverter().Convert(" 00.1b.63.84.45.e6 "));
            // A one-digit group is padded to two hex digits.
            Assert.Equal("00:1B:63:84:45:E6", MacAddressConverter.ConvertMac("0-1b-63-84-45-e6"));
            // Three groups are too few for a MAC, so null is returned.
            Assert.Null(MacAddressConverter.ConvertMac("1b:63:84"));

            // Empty and null entries added at either end are skipped, leaving only the real
            // address.
            var macs = new MacAddressCollection(new OrderedSetChain<string>());
            macs.AddLast("");
            macs.AddLast("00:1B:63:84:45:E6");
            macs.AddFirst(null);
            Assert.Equal(new[] { "00:1B:63:84:45:E6" }, macs);
        }
    }
}
