using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Utilities.Strings;
using System;
using Ralvorix.Service.Utilities.Converters;
using Ralvorix.Service.Utilities.Converters.Dates;

namespace Ralvorix.Service.Domain.Softwares
{
    public class Software : IEntity, Interfaces.ICatalogSoftwareRelation
    {
        #region Properties

        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the AssetId.
        /// </summary>
        /// <value>The AssetId.</value>
        public int AssetId { get; set; }

        /// <summary>
        /// Gets or sets the SoftwareUniId.
        /// </summary>
        /// <value>The SoftwareUniId.</value>
        public int SoftwareUniId { get; set; }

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
        /// Gets or sets the InstallLocation.
        /// </summary>
        /// <value>The InstallLocation.</value>
        public string InstallLocation { get; set; }

        /// <summary>
        /// Gets or sets the Is32Bit.
        /// </summary>
        /// <value>The Is32Bit.</value>
        public bool? Is32Bit { get; set; }

        public long? CatalogSoftwareId { get; set; }

        public DateTime? LastNormalizationAttempt { get; set; }

        /// <summary>
        /// Gets or sets the Asset.
        /// </summary>
        /// <value>The Asset.</value>
        public virtual Asset Asset { get; set; }

        /// <summary>
        /// Gets or sets the SoftwareUni.
        /// </summary>
        /// <value>The SoftwareUni.</value>
        public virtual SoftwareUni SoftwareUni { get; set; }

        /// <summary>
        /// Gets or sets the CatalogSoftware linked to this installation.
        /// </summary>
        /// <value>The CatalogSoftware.</value>
        public virtual Recognition.CatalogSoftware CatalogSoftware { get; set; }
        #endregion

        /// <summary>
        /// Reports a change only when the new value is non-null, or non-empty for strings, and
        /// differs from the old one. An old value that is null or empty counts as changed, and an
        /// unknown property name on the new object gives false.
        /// </summary>
        public bool HasPropertyChanged<T>(Software newSoftware, string propertyName)
        {
            var newProperty = newSoftware.GetType().GetProperty(propertyName);
            var oldProperty = GetType().GetProperty(propertyName);

            if (newProperty == null)
                return false;

            // Strings are compared through ToString with an ordinal, case-sensitive Equals.
            if (typeof(T) == typeof(string))
            {
                var newValue = newProperty.GetValue(newSoftware, null)?.ToString();

                if (string.IsNullOrEmpty(newValue))
                    return false;

                var oldStringValue = oldProperty?.GetValue(this, null)?.ToString();
                
                if (string.IsNullOrEmpty(oldStringValue))
                    return true;

                return !oldStringValue.Equals(newValue);
            }
            
            // The cast throws for a non-nullable T when the property holds null or another type,
            // so T must match the property type.
            var newT = (T)newProperty.GetValue(newSoftware, null);
            
            if (newT == null)
                return false;

            var oldT = (T)oldProperty?.GetValue(this, null);
                
            if (oldT == null)
                return true;

            return !oldT.Equals(newT);
        }

        /// <summary>
        /// Dates before SqlDateNormalizer.MinDate are stored as null rather than kept.
        /// </summary>
        public void SetInstallDate(DateTime? newDate)
        {
            InstallDate = newDate.HasValue && newDate.Value < SqlDateNormalizer.MinDate ? (DateTime?)null : newDate;
        }
    }
}
