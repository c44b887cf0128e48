/*
 * Links an asset to one installed quick fix and its installer, with virtual navigation properties
 * resolving AssetId, QuickFixEngineeringUniId and InstalledById.
 */
using System;

namespace Ralvorix.Service.Domain.QuickFixes
{
    public class QuickFixEngineering
    {
        public QuickFixEngineering()
        {
        }

        public int Id { get; set; }
        public int AssetId { get; set; }
        public int QuickFixEngineeringUniId { get; set; }
        public int InstalledById { get; set; }
        /// <summary>
        /// InstalledOn is kept as a string, so no date parsing or validation happens here.
        /// </summary>
        public string InstalledOn { get; set; }
        public DateTime LastChanged { get; set; }

        public virtual Asset Asset { get; set; }
        public virtual QuickFixEngineeringUni QuickFixEngineeringUni { get; set; }
        public virtual QuickFixEngineeringInstalledBy QuickFixEngineeringInstalledBy { get; set; }
    }
}
