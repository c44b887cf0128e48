/*
 * Declares a user reader that needs a UserUidMinMaxDto, which GetUserUidMinMax produces. The range
 * lookup therefore comes before the user read.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface IUserCommands
    {
        List<LinuxUser> GetUsersWithCatPasswd(IDataSource dataSource, UserUidMinMaxDto userUidMinMax);
        UserUidMinMaxDto GetUserUidMinMax(IDataSource dataSource);
    }
}
