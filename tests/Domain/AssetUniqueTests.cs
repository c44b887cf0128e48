/*
 * Checks the keys that Asset.TryCreateAssetUnique derives for each asset type. The domain and name
 * take precedence over a MAC address, a MAC takes precedence over an IP address, and monitors,
 * cloud types and Intune-hosted devices have their own key rules. An asset that cannot be keyed
 * gives null.
 */
using System;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Utilities.BaseClasses;
using Xunit;

namespace Ralvorix.Tests.Domain
{
    public class AssetUniqueTests
    {
        private static string Key(Asset.CreateAssetUniqueModel model)
        {
            // Turns a failed TryCreateAssetUnique into null, so the asserts can compare results
            // directly.
            return Asset.TryCreateAssetUnique(model, out var key) ? key : null;
        }

        [Fact]
        public void KeyFollowsTypeThenMacThenIp()
        {
            // An Unknown asset with a domain and a name gets domain\name$, and its MAC is not
            // used.
            Assert.Equal(@"CORP\PC01$", Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.Unknown, Domain = "CORP", AssetName = "PC01", Mac = "00:11:22:33:44:55" }));
            // A Mobile asset uses its MAC with a leading '-', while a Printer uses the bare MAC;
            // with only an IP, the key is the IP followed by '$'.
            Assert.Equal("-00:11:22:33:44:55", Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.Mobile, Mac = "00:11:22:33:44:55", Ip = "10.0.0.9" }));
            Assert.Equal("00:11:22:33:44:55", Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.Printer, Mac = "00:11:22:33:44:55", Ip = "10.0.0.9" }));
            Assert.Equal("10.0.0.9$", Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.Printer, Ip = "10.0.0.9" }));
            Assert.Null(Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.Printer }));
        }

        [Fact]
        public void MonitorsCloudAndHostTypesHaveTheirOwnKeys()
        {
            // A monitor ignores its MAC and needs both a VESA code and a serial number.
            Assert.Equal("M-ABC-12345", Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.Monitor, Mac = "00:11:22:33:44:55", Manufacturer = "ABC", SerialNumber = "12345" }));
            Assert.Null(Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.Monitor, Mac = "00:11:22:33:44:55", MonitorVesaCode = "ABC" }));
            Assert.Equal("i-0abc", Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.AwsEc2, Uuid = "i-0abc" }));
            Assert.Equal("AwsRegion - eu-west-1", Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.AwsRegion, Region = "eu-west-1" }));
            var device = Guid.NewGuid();
            // An Intune host type keys on DeviceGuid even when a MAC address is given.
            Assert.Equal(device.ToString(), Key(new Asset.CreateAssetUniqueModel { AssetType = AssetTypes.Printer, HostType = HostType.Intune, DeviceGuid = device, Mac = "00:11:22:33:44:55" }));
        }
    }
}
