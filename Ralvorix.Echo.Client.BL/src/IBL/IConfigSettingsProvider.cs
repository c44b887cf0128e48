/*
 * Loads the agent's configuration from file and applies one the server sent; EchoClient caches the
 * server's files only when UpdateConfigSettings returns true.
 */
using Ralvorix.Echo.Server.Domain.Model;

namespace Ralvorix.Echo.Client.IBL
{
    public interface IConfigSettingsProvider
    {
        bool UpdateConfigSettings(IConfigSettings configSettings, EchoConfigFiles configFiles);

        (IConfigSettings configSettings, bool isSuccessVal) LoadConfigFromFile();
    }
}
