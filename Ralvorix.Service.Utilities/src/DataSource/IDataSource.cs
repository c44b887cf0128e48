/*
 * Exposes a user name and runs a command, optionally with sudo, returning a CommandResult.
 */
namespace Ralvorix.Service.Utilities.DataSource
{
    public interface IDataSource
    {
        string UserName { get; }

        CommandResult RunCommand(string command, bool useSudo = false);
    }
}
