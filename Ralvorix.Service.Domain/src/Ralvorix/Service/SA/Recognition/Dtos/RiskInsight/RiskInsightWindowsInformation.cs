/*
 * Windows build, server flag and hotfix list for JSON.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralvorix.Service.SA.Recognition.Dtos.RiskInsight
{
    public class RiskInsightWindowsInformation
    {
        public RiskInsightWindowsInformation()
        {
            // Starting with an empty list lets callers add hotfixes at once and makes
            // serialization emit an empty array instead of null.
            Hotfixes = new List<string>();
        }

        [JsonProperty("build")]
        public string Build { get; set; }

        [JsonProperty("server")]
        public bool IsServer { get; set; }

        [JsonProperty("hotfix")]
        public List<string> Hotfixes { get; set; }
    }
}
