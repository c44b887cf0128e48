/*
 * Plain record for one vital product data entry of an AIX system, linked to its asset through
 * AssetId, with no logic of its own.
 */
namespace Ralvorix.Service.Domain.Aix
{
    /// <summary>
    /// Aix Computersystem vital product data
    /// </summary>
    public class AixVitalProductData
    {
        public int AixVitalProductDataId { get; set; }

        public int AssetId { get; set; }

        public string? Name { get; set; }

        public string? RecordName { get; set; }

        public string? FlagField { get; set; }

        public string? LocationCode { get; set; }

        public string? SerialNumber { get; set; }

        public string? FruNumber { get; set; }

        public string? PartNumber { get; set; }

        public string? CustomerCardIdNumber { get; set; }

        public string? Version { get; set; }

        /// <summary>
        /// Nullable, so an unreported size stays null instead of 0.
        /// </summary>
        public int? SizeInMb { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads DateTime.MinValue.
        /// </summary>
        public DateTime LastChanged { get; set; }
    }
}
