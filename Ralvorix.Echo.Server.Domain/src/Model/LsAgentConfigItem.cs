/*
 * One typed agent configuration item with a list of key-value settings.
 */
using System;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class LsAgentConfigItem
    {
        /// <summary>
        /// The parameterless constructor leaves Settings null and Type at AgentSettings, its zero
        /// value.
        /// </summary>
        public LsAgentConfigItem()
        {
        }

        public LsAgentConfigItem(ConfigItemType type)
        {
            Type = type;
            Settings = new DataItemList();
        }

        public ConfigItemType Type { get; set; }

        public DataItemList Settings { get; set; }
    }
}
