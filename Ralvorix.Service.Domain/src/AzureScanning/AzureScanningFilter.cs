/*
 * Holds one filter string of a given AzureFilterType for a scanning target. Id and
 * ScanningTargetId serialize as "filterId" and "azureScanningTargetId".
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class AzureScanningFilter : IEntity
    {
        public AzureScanningFilter()
        {
        }

        [JsonProperty(PropertyName = "filterId")]
        public int Id { get; set; }

        [JsonProperty(PropertyName = "azureScanningTargetId")]
        public int ScanningTargetId { get; set; }

        public string Filter { get; set; }

        public AzureFilterType Type { get; set; }

        /// <summary>
        /// Copies all four properties, including Id, into a new instance.
        /// </summary>
        public AzureScanningFilter Clone()
        {
            return new AzureScanningFilter
            {
                Id = Id,
                ScanningTargetId = ScanningTargetId,
                Filter = Filter,
                Type = Type
            };
        }
    }
}
