using System;
using System.Collections.Generic;
using Ralvorix.Service.Utilities.Converters;
using Ralvorix.Service.Utilities.Converters.Dates;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Domain.Softwares
{
    public class SoftwareHistory
    {
        #region Properties

        /// <summary>
        /// Gets or sets the TrackerCode.
        /// </summary>
        /// <value>The TrackerCode.</value>
        public int TrackerCode { get; set; }

        /// <summary>
        /// Gets or sets the AssetId.
        /// </summary>
        /// <value>The AssetId.</value>
        public int AssetId { get; set; }

        /// <summary>
        /// Gets or sets the SoftwareId.
        /// </summary>
        /// <value>The SoftwareId.</value>
        public int? SoftwareId { get; set; }

        /// <summary>
        /// Gets or sets the SoftwareVersion.
        /// </summary>
        /// <value>The SoftwareVersion.</value>
        public string SoftwareVersion { get; set; }

        /// <summary>
        /// Gets or sets the InstallDate.
        /// </summary>
        /// <value>The InstallDate.</value>
        public DateTime? InstallDate { get; set; }

        /// <summary>
        /// Gets or sets the LastChanged.
        /// </summary>
        /// <value>The LastChanged.</value>
        public DateTime LastChanged { get; set; }

        /// <summary>
        /// Gets or sets the Action.
        /// </summary>
        /// <value>The Action.</value>
        public decimal? Action { get; set; }

        /// <summary>
        /// Gets or sets the CurrentUser.
        /// </summary>
        /// <value>The CurrentUser.</value>
        public bool? CurrentUser { get; set; }

        /// <summary>
        /// Gets or sets the MSI.
        /// </summary>
        /// <value>The MSI.</value>
        public bool? MSI { get; set; }

        /// <summary>
        /// Gets or sets the MsStore.
        /// </summary>
        /// <value>The MsStore.</value>
        public bool MsStore { get; set; }

        /// <summary>
        /// Gets or sets the Is32Bit.
        /// </summary>
        /// <value>The Is32Bit.</value>
        public bool? Is32Bit { get; set; }

        /// <summary>
        /// Gets or sets the Asset.
        /// </summary>
        /// <value>The Asset.</value>
        public virtual Asset Asset { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Compares history rows by asset, software, version through LCase, action, and install flags.
    /// InstallDate and LastChanged are not part of the comparison.
    /// </summary>
    public class SoftwareHistoryComparer : IEqualityComparer<SoftwareHistory>
    {
        public bool Equals(SoftwareHistory x, SoftwareHistory y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if (x == null)
                return false;

            if (y == null)
                return false;

            if (x.GetType() != y.GetType())
                return false;

            return x.AssetId == y.AssetId &&
                   x.SoftwareId == y.SoftwareId &&
                   x.SoftwareVersion.LCase() == y.SoftwareVersion.LCase() &&
                   x.Action == y.Action &&
                   x.CurrentUser == y.CurrentUser &&
                   x.MSI == y.MSI &&
                   x.MsStore == y.MsStore &&
                   x.Is32Bit == y.Is32Bit;
        }

        public int GetHashCode(SoftwareHistory obj)
        {
            // Nulls are folded into 0 or false in the hash, so a null and a 0 or false value
            // collide in a bucket while Equals still tells them apart.
            return HashCode.Combine(
                obj.AssetId,
                obj.SoftwareId ?? 0,
                (obj.SoftwareVersion ?? string.Empty).ToLowerInvariant(),
                obj.Action ?? 0,
                obj.CurrentUser ?? false,
                obj.MSI ?? false,
                obj.MsStore,
                obj.Is32Bit ?? false);
        }
    }
}
