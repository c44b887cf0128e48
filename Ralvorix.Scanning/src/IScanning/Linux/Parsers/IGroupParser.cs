/*
 * Defines the parser contract that turns the raw text output of a group-listing command into
 * LinuxGroup objects.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IGroupParser
    {
        List<LinuxGroup> ParseGroupsFromGetentGroup(string groupsCommandResult);
    }
}
