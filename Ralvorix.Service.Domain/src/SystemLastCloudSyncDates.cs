using System;

namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Domain entity rebuild according to the HibernatingRhinos posh.
    /// </summary>
    public class SystemLastCloudSyncDates
    {
        #region Constructors

        /// <summary>
        /// Holds when scan data was last synchronized with the cloud. Null means no sync has been
        /// recorded.
        /// </summary>
        public SystemLastCloudSyncDates()
        {
        }

        #endregion Constructors

        #region Members

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the LastScanSyncDate.
        /// </summary>
        /// <value>The LastScanSyncDate.</value>
        public DateTime? LastScanSyncDate { get; set; }

        #endregion Members
    }
}
