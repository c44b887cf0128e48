/*
 * Declares a single reader that returns the groups of one data source as a LinuxGroup list.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IGroupCommands
    {
        List<LinuxGroup> GetGroupsWithCatGroup(IDataSource dataSource);
    }
}
