/*
 * Gets prtconf data as text from a data source in two ways, one of them named for /usr/sbin.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands.Common
{
    public interface IPrtconfCommandCommon
    {
        string GetPrtconfData(IDataSource dataSource);
        string GetUsrSbinPrtconfData(IDataSource dataSource);
    }
}
