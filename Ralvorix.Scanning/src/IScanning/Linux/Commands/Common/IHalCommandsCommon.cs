/*
 * Reports, through the given data source, whether Hal is available.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands.Common
{
    public interface IHalCommandsCommon
    {
        bool IsHalAvailable(IDataSource dataSource);
    }
}
