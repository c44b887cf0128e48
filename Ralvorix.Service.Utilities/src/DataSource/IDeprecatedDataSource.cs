/*
 * Same shape as IDataSource, but a command's output comes back as a plain string.
 */
namespace Ralvorix.Service.Utilities.DataSource
{
    public interface IDeprecatedDataSource
    {
        string UserName { get; }

        string RunCommand(string command, bool useSudo = false);
    }
}
