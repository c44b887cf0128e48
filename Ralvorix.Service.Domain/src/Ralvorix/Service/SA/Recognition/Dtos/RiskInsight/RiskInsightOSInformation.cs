/*
 * Nests Windows details under the JSON key windows, set through the constructor.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.SA.Recognition.Dtos.RiskInsight
{
    public class RiskInsightOSInformation
    {
        public RiskInsightOSInformation(RiskInsightWindowsInformation riskInsightWindowsInformation)
        {
            RiskInsightWindowsInformation = riskInsightWindowsInformation;
        }

        /// <summary>
        /// Renaming the C# property leaves the serialized key unchanged, because JsonProperty fixes
        /// it.
        /// </summary>
        [JsonProperty("windows")]
        public RiskInsightWindowsInformation RiskInsightWindowsInformation { get; set; }
    }
}
