/*
 * Records metadata for one file found on an asset: path, version, company, size, timestamps and a
 * Found flag. NonKeyValuesAreEqual compares two records on those values and ignores Id, AssetId,
 * Asset and LastChanged, so it can tell whether a stored row's content changed.
 */
using System;
using Ralvorix.Service.Utilities.Strings;
namespace Ralvorix.Service.Domain
{
    public class FileVersion
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public Asset Asset { get; set; }

        public string FilePathfull { get; set; }
        public string FileVersionString { get; set; }
        public string CompanyName { get; set; }
        public decimal? Filesize { get; set; }

        public DateTime? CreationDate { get; set; }
        public DateTime? LastAccessed { get; set; }
        public DateTime? LastModified { get; set; }
        /// <summary>
        /// Found starts false and LastChanged takes the local time at construction, unless a caller
        /// sets them.
        /// </summary>
        public bool? Found { get; set; } = false;
        public DateTime LastChanged { get; set; } = DateTime.Now;

        /// <summary>
        /// The method never reads the instance it is called on; only x and y count.
        /// </summary>
        public bool NonKeyValuesAreEqual(FileVersion x, FileVersion y)
        {
#pragma warning disable IDE0041 // Use 'is null' check
            // The same reference, including both null, is equal; exactly one null is not.
            if (ReferenceEquals(x, y))
                return true;
            if (ReferenceEquals(x, null))
                return false;
            if (ReferenceEquals(y, null))
                return false;
            // A subclass instance never equals a base instance, even with identical values.
            if (x.GetType() != y.GetType())
                return false;
            // Strings are compared after LCase, so "C:\App.exe" and "c:\app.exe" match; nullable
            // values match when both are null.
            return x.Found == y.Found && x.FilePathfull.LCase() == y.FilePathfull.LCase() &&
                   x.FileVersionString.LCase() == y.FileVersionString.LCase() &&
                   x.CompanyName.LCase() == y.CompanyName.LCase() &&
                   x.Filesize == y.Filesize &&
                   x.CreationDate == y.CreationDate &&
                   x.LastAccessed == y.LastAccessed && x.LastModified == y.LastModified;
#pragma warning restore IDE0041 // Use 'is null' check
        }

    }
}
