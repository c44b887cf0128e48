/*
 * Gets machinfo data as text through the given data source.
 */
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands.Common
{
    public interface IMachinfoCommandCommon
    {
        string GetUsrContribBinMachinfoData(IDataSource dataSource);
    }
}
