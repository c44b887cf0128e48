/*
 * Reads the ini settings and writes them back; EchoClient does both during each round.
 */
using Ralvorix.Echo.Server.Domain.Model;

namespace Ralvorix.Echo.Client.IBL
{
    public interface IIniFileManager
    {
        (IniSettings settings, bool restored) GetConfig();

        void SaveIniSettings(IniSettings settings);
    }
}
