/*
 * Request options serialized to snake_case JSON keys, with all five values set through the
 * constructor.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.SA.Recognition.Dtos.RiskInsight
{
    public class RiskInsightOptions
    {
        public RiskInsightOptions(bool postProcessingEnabled, int maxCvePerAsset, string cveModifiedSince, string cvePublishedSince, string minSeverity)
        {
            PostProcessingEnabled = postProcessingEnabled;
            MaxCvePerAsset = maxCvePerAsset;
            CveModifiedSince = cveModifiedSince;
            CvePublishedSince = cvePublishedSince;
            MinSeverity = minSeverity;
        }

        [JsonProperty("enable_postprocessing")]
        public bool PostProcessingEnabled { get; set; }

        /// <summary>
        /// Serialized as an integer under max_cve_per_asset, with no range check here.
        /// </summary>
        [JsonProperty("max_cve_per_asset")]
        public int MaxCvePerAsset { get; set; }

        /// <summary>
        /// Dates and severity are plain strings passed through as given, so their format is
        /// whatever the caller supplies; nothing here parses them.
        /// </summary>
        [JsonProperty("cve_modified_since")]
        public string CveModifiedSince { get; set; }

        [JsonProperty("cve_published_since")]
        public string CvePublishedSince { get; set; }

        [JsonProperty("min_severity")]
        public string MinSeverity { get; set; }
    }
}
