/*
 * Defines a two-step parser contract. First, read the UID minimum and maximum from command output.
 * Then pass that DTO along when parsing the users from getent passwd output.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IUserParser
    {
        UserUidMinMaxDto ParseUsersUidMinMaxCommand(string usersUidMinMaxCommandResult);
        List<LinuxUser> ParseUsersFromGetentPasswd(string usersCommandResult, UserUidMinMaxDto userUidMinMax);
    }
}
