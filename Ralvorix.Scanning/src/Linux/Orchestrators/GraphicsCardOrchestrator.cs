/*
 * Collects the host's graphics cards by trying PCI listing tools in turn and records the time
 * spent. GetGraphicCardsInfo always adds a scanned section entry, even when no card is found, and
 * returns whatever the fallback chain produced. The chain moves on whenever a step yields null or
 * an empty list.
 */
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Orchestrators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.ELinq;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Orchestrators
{
    /// <summary>
    /// Implementer for IGraphicsCardOrchestrator
    /// </summary>
    public class GraphicsCardOrchestrator : IGraphicsCardOrchestrator
    {
        /// <summary>
        /// Runs the lspci and pciconf based queries; the constructor rejects null.
        /// </summary>
        private readonly IGraphicsCardCommands _graphicsCardCommands;

        /// <summary>
        /// Initializes a new instance of the <see cref="GraphicsCardOrchestrator" /> class.
        /// </summary>
        /// <param name="graphicsCardCommands">graphics card commands implementer</param>
        public GraphicsCardOrchestrator(IGraphicsCardCommands graphicsCardCommands)
        {
            _graphicsCardCommands = graphicsCardCommands ?? throw new System.ArgumentNullException(nameof(graphicsCardCommands));
        }

        /// <inheritdoc />
        public List<LinuxGraphicsCard> GetGraphicCardsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos)
        {
            Logger.LogSection(LogSection.Supplemental, LogLevel.Low, "Linux Graphics Cards orchestrator", LoggingType.ReportOnly);

            var graphicsCardSectionInfo = new LinuxSectionInfo(LinuxSection.GraphicsCard);
            var chronometer = new ExecutionChronometer();
            // Timing wraps the whole fallback chain, so the recorded seconds include every attempt
            // made.
            var scannedLinuxGraphicsCards = chronometer.MeasureExecutionDuration(() => GetGraphicCardsInfoInternal(dataSource));

            graphicsCardSectionInfo.SectionScanned = true;
            graphicsCardSectionInfo.SectionScanTime = chronometer.GetElapsedTimeInSeconds();
            sectionInfos?.Add(graphicsCardSectionInfo);

            return scannedLinuxGraphicsCards;
        }

        private List<LinuxGraphicsCard> GetGraphicCardsInfoInternal(IDataSource dataSource)
        {
            // Fallback order: the lspci query with true, the same query with false, then the
            // pciconf query.
            List<LinuxGraphicsCard> graphicsCards = _graphicsCardCommands.GetGraphicCardsWithLspciVm(dataSource, true);
            if (graphicsCards.IsNullOrEmpty())
            {
                graphicsCards = _graphicsCardCommands.GetGraphicCardsWithLspciVm(dataSource, false);
            }

            // IsNullOrEmpty means an empty list from lspci also falls through to pciconf, not only
            // a failed call.
            if (graphicsCards.IsNullOrEmpty())
            {
                graphicsCards = _graphicsCardCommands.GetGraphicCardsWithPciconfLv(dataSource);
            }

            // If all three fail, the pciconf result is returned as is, which may be null or empty.
            return graphicsCards;
        }
    }
}
