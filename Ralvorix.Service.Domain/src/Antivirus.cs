namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Contains information about installed security applications, including antivirus programs.
    /// </summary>
    public class Antivirus : IEntity
    {
        /// <summary>
        /// Unique identifier for this item in our database
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Name as set by the vendor
        /// </summary>
        public string? DisplayName { get; set; }

        /// <summary>
        /// The asset this antivirus belongs to
        /// </summary>
        public int AssetID { get; set; }

        /// <summary>
        /// State of the product
        /// </summary>
        public int? ProductState { get; set; }

        /// <summary>
        /// Timestamp this row last changed in the database
        /// </summary>
        public DateTime LastChanged { get; set; }

        /// <summary>
        /// onAccessScanningEnabled
        /// </summary>
        public bool? onAccessScanningEnabled { get; set; }

        /// <summary>
        /// AntivirusProductUpToDate
        /// </summary>
        public bool? productUpToDate { get; set; }

        #region Connected objects

        /// <summary>
        /// Virtual so an ORM can load the owning asset lazily; it may be null when it was not
        /// loaded.
        /// </summary>
        public virtual Asset? Asset { get; set; }

        #endregion

        /// <summary>
        /// Returns null when DisplayName is null despite the null-forgiving operator, so callers
        /// that format this must cope with null.
        /// </summary>
        public override string ToString()
        {
            return DisplayName!;
        }
    }
}
