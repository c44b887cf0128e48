/*
 * Declares one entry point that takes the data source and section info list and returns a
 * LinuxGraphicsCard list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IGraphicsCardOrchestrator
    {
        List<LinuxGraphicsCard> GetGraphicCardsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos);
    }
}
