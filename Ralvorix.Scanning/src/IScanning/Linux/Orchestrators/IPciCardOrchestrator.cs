/*
 * Declares one PCI-card entry point that takes an AIX flag and the section info list. It returns a
 * LinuxPciCard list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface IPciCardOrchestrator
    {
        List<LinuxPciCard> GetPciCardsInfo(IDataSource dataSource, bool isAix, List<LinuxSectionInfo> sectionInfos);
    }
}
