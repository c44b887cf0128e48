/*
 * Runs EchoClient.RunOnce against a test sender that counts configuration requests and scan
 * uploads. It checks that an asset whose status call throws AssetNotFound gets neither. It also
 * checks that the server's configuration XML is applied and saved, while a trigger scheduled far
 * in the future keeps any scan from being sent. Each client is built by NewClient, which first
 * removes any saved configuration and gives the client a fresh, uniquely named ini file.
 * FactoryDouble returns the same shared sender whatever arguments it gets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Caching;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.BL.Scanning.Windows;
using Ralvorix.Echo.Client.BL.Security;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Client.ISA;
using Ralvorix.Echo.Server.Domain.Enum;
using Ralvorix.Echo.Server.Domain.Model;
using Ralvorix.Echo.Server.Domain.Model.Exceptions;
using Xunit;

namespace Ralvorix.Tests.Agent
{
    public class EchoClientTests
    {
        private readonly SenderDouble _sender = new SenderDouble();

        private EchoClient NewClient()
        {
            // Removing the saved file first means the File.Exists check in the configuration test
            // can only pass if that run wrote the file again.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lsagentconfiguration.xml"));
            return new EchoClient(new FactoryDouble(_sender), new UpdateHelper(new InstallerSignatureVerifier()), new ScanConfig(),
                new IniFileManagerCore("test-" + Guid.NewGuid() + ".config"), new FileSystem(), null, null, null,
                new ConfigSettingsProvider(), new MemoryCache("test"));
        }

        [Fact]
        public void AnAssetNotRegisteredYetGetsNoConfigurationAndNoScan()
        {
            _sender.Status = () => throw EchoClientException.AssetNotFound();

            NewClient().RunOnce();

            Assert.Equal(0, _sender.ConfigRequests);
            Assert.Equal(0, _sender.ScansSent);
        }

        [Fact]
        public void TheServersConfigurationIsAppliedAndNoScanRunsBeforeItsTrigger()
        {
            var trigger = new LsAgentConfigItem(ConfigItemType.Triggers);
            trigger.Settings.Add("Type", "Scheduled");
            trigger.Settings.Add("ScheduleName", "Later");
            // A start date this far ahead keeps the trigger from being due during the run, so the
            // test expects zero scans sent.
            trigger.Settings.Add("StartDateTime", "2099-01-01T00:00:00");
            trigger.Settings.Add("Interval", "0");
            trigger.Settings.Add("WeekDays", "0");
            trigger.Settings.Add("MonthDays", "0");
            trigger.Settings.Add("ExecutionMode", "Once");
            var agent = new LsAgentConfigItem(ConfigItemType.AgentSettings);
            agent.Settings.Add("RetrySendAttempts", "3");
            // The same XML is served by GetConfigFile and GetConfigFileV2, but only
            // GetConfigFileV2 adds to ConfigRequests.
            _sender.Config = new ConfigManager().ToXml(new List<LsAgentConfigItem> { agent, trigger });
            var client = NewClient();

            client.RunOnce();

            Assert.Equal(3, client.ConfigSettings.RetrySendAttempts);
            Assert.Equal("Later", Assert.Single(client.ConfigSettings.TriggersList).ScheduleName);
            Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "lsagentconfiguration.xml")));
            Assert.Equal(0, _sender.ScansSent);
        }

        private class FactoryDouble : ICommunicationFactory
        {
            private readonly ICommunicationSender _sender;

            public FactoryDouble(ICommunicationSender sender) => _sender = sender;

            public ICommunicationSender CreateCommunication(IConfigSettings settings, Guid agentKey, Guid assetId, string relayUrl, OperatingSystemFamily operatingSystem, bool relayOnly) => _sender;
        }

        private class SenderDouble : ICommunicationSender
        {
            /// <summary>
            /// Enabled by default; a test swaps in a delegate that throws to simulate an
            /// unregistered asset.
            /// </summary>
            public Func<AssetStatus> Status = () => AssetStatus.Enabled;
            public string Config;
            public int ConfigRequests;
            public int ScansSent;

            public AssetStatus GetAssetStatus() => Status();

            public string GetConfigFile() => Config;

            public EchoConfigFiles GetConfigFileV2()
            {
                ConfigRequests++;
                return new EchoConfigFiles(Config, null);
            }

            /// <summary>
            /// Counts every upload and reports success, since the incremented count is positive
            /// from the first call onward.
            /// </summary>
            public bool SendScan(byte[] content) => ++ScansSent > 0;

            public MemoryStream UpdateClient(string lsAgentVersion) => null;
        }
    }
}
