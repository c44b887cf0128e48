/*
 * Defines the parser contract that turns the output of a user logon command into a list of
 * LinuxUserLogon entries.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IUserLogonParser
    {
        List<LinuxUserLogon> ParseLinuxUserLogonsCommand(string userLogonsCommandResult);
    }
}
