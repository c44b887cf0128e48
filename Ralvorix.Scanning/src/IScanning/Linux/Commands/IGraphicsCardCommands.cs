/*
 * Declares two graphics-card readers that each return a LinuxGraphicsCard list. Only the lspci
 * reader takes useSudo, and it defaults to false.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IGraphicsCardCommands
    {
        List<LinuxGraphicsCard> GetGraphicCardsWithLspciVm(IDataSource dataSource, bool useSudo = false);
        List<LinuxGraphicsCard> GetGraphicCardsWithPciconfLv(IDataSource dataSource);
    }
}
