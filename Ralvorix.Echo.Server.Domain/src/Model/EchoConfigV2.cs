/*
 * Second-version configuration: agent config items and wait times, each list starting empty rather
 * than null.
 */
using System.Collections.Generic;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class EchoConfigV2
    {
        public List<LsAgentConfigItem> LsAgentConfigItems { get; set; } = new List<LsAgentConfigItem>();

        public List<WaitTime> WaitTimes { get; set; } = new List<WaitTime>();
    }
}
