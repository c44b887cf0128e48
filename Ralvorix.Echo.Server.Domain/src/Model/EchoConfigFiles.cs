/*
 * Immutable pair of configuration strings with a validity check.
 */
namespace Ralvorix.Echo.Server.Domain.Model
{
    public class EchoConfigFiles
    {
        public string Config { get; }
        public string ConfigV2 { get; }

        public EchoConfigFiles(string config, string configV2)
        {
            Config = config;
            ConfigV2 = configV2;
        }

        public bool IsValid()
        {
            // Valid only when Config is non-empty and contains the start of an
            // ArrayOfLsAgentConfigItem element; ConfigV2 is not checked.
            return !string.IsNullOrEmpty(Config) && Config.Contains("<ArrayOfLsAgentConfigItem");
        }
    }
}
