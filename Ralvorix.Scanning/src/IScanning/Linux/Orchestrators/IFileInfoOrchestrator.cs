/*
 * Declares one entry point that takes an enumerable of paths and the section info list. It returns
 * a LinuxFileInfo list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IFileInfoOrchestrator
    {
        List<LinuxFileInfo> GetFileInfo(IDataSource dataSource, IEnumerable<string> fileScanningPaths, List<LinuxSectionInfo> sectionInfos);
    }
}
