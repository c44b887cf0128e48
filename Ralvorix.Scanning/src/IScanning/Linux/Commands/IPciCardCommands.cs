/*
 * Declares PCI-card readers that return LinuxPciCard lists. The two lspci variants differ only by
 * binary location in their names, and both accept useSudo defaulting to false. The AIX lsdev
 * reader and the pciconf reader take only the data source.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IPciCardCommands
    {
        List<LinuxPciCard> GetPciCardsWithLspciVm(IDataSource dataSource, bool useSudo = false);
        List<LinuxPciCard> GetAixPciCardsWithLsdev(IDataSource dataSource);
        List<LinuxPciCard> GetPciCardsWithPciconfLv(IDataSource dataSource);
        List<LinuxPciCard> GetPciCardsWithSbinLspciVm(IDataSource dataSource, bool useSudo = false);
    }
}
