/*
 * Holds one installed software item of an asset together with its links to SoftwareUni and
 * CatalogSoftware. LinuxSoftwareComparer treats two items as equal when their SoftwareUni match
 * and their versions differ only in case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.Recognition;
using Ralvorix.Service.Domain.Softwares;
using Ralvorix.Service.Domain.Linux.Enums;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxSoftware : IEntity, ICatalogSoftwareRelation
    {
        public LinuxSoftware()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public int SoftwareUniId { get; set; }

        /// <summary>
        /// Name is left out of the database mapping, and ToString returns it, so ToString gives
        /// null when Name is unset.
        /// </summary>
        [NotMapped]
        public string Name { get; set; }

        public string Version { get; set; }

        public string Description { get; set; }

        public string Release { get; set; }

        public string Architecture { get; set; }

        public string Desired { get; set; }

        public string Status { get; set; }

        public string Error { get; set; }

        /// <summary>
        /// InstallDate keeps the text as given, and InstallDateUtc holds an optional parsed
        /// timestamp.
        /// </summary>
        public string InstallDate { get; set; }
        public Nullable<System.DateTime> InstallDateUtc { get; set; }

        public System.DateTime LastChanged { get; set; }

        public Nullable<long> Size { get; set; }

        public string Path { get; set; }
        /// <summary>
        /// New entries default to LinuxSoftwareType.Package.
        /// </summary>
        public LinuxSoftwareType Type { get; set; } = LinuxSoftwareType.Package;
        public virtual Asset Asset { get; set; }

        public virtual SoftwareUni SoftwareUni { get; set; }

        public virtual CatalogSoftware CatalogSoftware { get; set; }
        /// <summary>
        /// CatalogSoftwareId is nullable, so an item may have no catalog match.
        /// </summary>
        public Nullable<long> CatalogSoftwareId { get; set; }
        public Nullable<System.DateTime> LastNormalizationAttempt { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    public class LinuxSoftwareComparer : IEqualityComparer<LinuxSoftware>
    {
        public LinuxSoftwareComparer()
        {
        }

        /// <summary>
        /// Two nulls are equal and a single null is unequal. Otherwise SoftwareUni decides via
        /// SoftwareUniComparer, and the versions are compared after MyStrings.LCase. Name,
        /// Description and the other fields play no part.
        /// </summary>
        public bool Equals(LinuxSoftware x, LinuxSoftware y)
        {
            if (x == null || y == null)
                return ReferenceEquals(x, y);

            return new SoftwareUniComparer().Equals(x.SoftwareUni, y.SoftwareUni)
                && Utilities.Strings.MyStrings.LCase(x.Version) == Utilities.Strings.MyStrings.LCase(y.Version);
        }

        /// <summary>
        /// The hash adds the SoftwareUni hash, or the hash of an empty string when SoftwareUni is
        /// null, to the hash of the lower-cased version, with a null version counted as empty.
        /// "1.2A" and "1.2a" therefore hash alike. The addition wraps on overflow in the default
        /// unchecked context.
        /// </summary>
        public int GetHashCode(LinuxSoftware obj)
        {
            return (obj.SoftwareUni != null
                ? new SoftwareUniComparer().GetHashCode(obj.SoftwareUni)
                : string.Empty.GetHashCode())
                + (obj.Version ?? string.Empty).ToLowerInvariant().GetHashCode();
        }
    }
}
