/*
 * Declares one entry point that takes the data source and section info list and returns a
 * LinuxGroup list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IGroupOrchestrator
    {
        List<LinuxGroup> GetGroupsInfo(IDataSource dataSource, List<LinuxSectionInfo> sectionInfos);
    }
}
