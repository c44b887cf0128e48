using Newtonsoft.Json;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Bonjour
{
    /// <summary>
    /// Discovered local network service; Txt starts empty when the JSON has no "txt" key.
    /// </summary>
    public class BonjourService
    {
        /// <summary>
        ///     Gets or sets the list of txt entries.
        /// </summary>
        [JsonProperty("txt")]
        public List<string> Txt { get; set; } = new List<string>();

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

    }
}
