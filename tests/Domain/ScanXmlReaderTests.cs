/*
 * Compresses a small agent scan with LZ4.Pickle into an AgentQueueItem, reads it back through
 * GetScanData, and checks that the computer id and agent version are pulled out by
 * AgentScanXmlUtils and by LsScanInfo. A scan without those tags gives empty strings. GetScanData
 * on a push item with a null decompressor throws ArgumentNullException.
 */
using System;
using System.Text;
using Ralvorix.Service.Domain.Echo;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Utilities.Compression;
using Ralvorix.Service.Utilities.DateSources;
using Xunit;

namespace Ralvorix.Tests.Domain
{
    public class ScanXmlReaderTests
    {
        // A scan in the line layout the readers expect: the computer id on the line after
        // INSTALLATION, the agent version on the line after the xml declaration of VERSION_PROLOG.
        private static readonly string Scan = string.Join(Environment.NewLine,
            "<SCAN>", "<INSTALLATION type=\"agent\">", "CORP\\PC01$", "</INSTALLATION>",
            "<VERSION_PROLOG kind=\"agent\">", "<?xml version=\"1.0\"?>", "10.5.2.1", "</VERSION_PROLOG>", "</SCAN>");

        [Fact]
        public void CompressedAgentScanGivesComputerIdAndVersion()
        {
            var item = AgentQueueItem.CreateForLsAgent(Guid.NewGuid(), LZ4.Pickle(Scan), LsAgentScanSource.Direct, DateTime.UtcNow);
            // GetScanData is given LZ4.Unpickle, the counterpart of Pickle, to get the scan text
            // back.
            var xml = item.GetScanData(LZ4.Unpickle, Encoding.UTF8);

            Assert.Equal("CORP\\PC01$", AgentScanXmlUtils.GetComputerUniqueFromXml(xml));
            Assert.Equal("10.5.2.1", AgentScanXmlUtils.GetLsAgentVersionFromXml(xml));

            // LsScanInfo stamps its scan date from the service's clock.
            DateTimeServiceHelper.SetInstance(new DummyDateTimeService());
            var info = new LsScanInfo { DecompressedData = xml };
            Assert.Equal("CORP\\PC01$", info.GetComputerUniqueFromXml());
            Assert.Equal("10.5.2.1", info.GetLsAgentVersionFromXml());
        }

        [Fact]
        public void ScanWithoutTheTagsGivesEmptyValues()
        {
            var xml = string.Join(Environment.NewLine, "<SCAN>", "<OTHER/>", "</SCAN>");

            Assert.Equal(string.Empty, AgentScanXmlUtils.GetComputerUniqueFromXml(xml));
            Assert.Equal(string.Empty, AgentScanXmlUtils.GetLsAgentVersionFromXml(xml));
            // The decompressor argument is null here, which is what makes GetScanData throw.
            Assert.Throws<ArgumentNullException>(() => AgentQueueItem.CreateForLsPush("pc01", xml, DateTime.UtcNow).GetScanData(null, Encoding.UTF8));
        }
    }
}
