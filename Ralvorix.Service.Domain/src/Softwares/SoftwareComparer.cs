/*
 * Decides whether two Software records describe the same installation by asset, SoftwareUniId,
 * version, install location, MSI, MsStore and bitness. Versions and locations are compared after
 * LCase, and in wildcard mode a null Is32Bit on either side matches any value.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Service.Domain.Softwares
{
	public class SoftwareComparer : IEqualityComparer<Software>
	{
        private readonly bool _wildcardNullIs32Bit;

		public SoftwareComparer(bool wildcardNullIs32Bit = false)
		{
			_wildcardNullIs32Bit = wildcardNullIs32Bit;
		}

		public bool Equals(Software x, Software y)
		{
			if (ReferenceEquals(x, y)) return true;
			if (x == null) return false;
			if (y == null) return false;
			if (x.GetType() != y.GetType()) return false;

			bool is32BitEquals;
			if (!_wildcardNullIs32Bit)
				is32BitEquals = x.Is32Bit == y.Is32Bit;
			else
				is32BitEquals = (!x.Is32Bit.HasValue || !y.Is32Bit.HasValue) || x.Is32Bit == y.Is32Bit;

			return
				x.AssetId == y.AssetId &&
				x.SoftwareUniId == y.SoftwareUniId &&
				x.SoftwareVersion.LCase() == y.SoftwareVersion.LCase() &&
				x.MSI == y.MSI &&
				x.MsStore == y.MsStore &&
				x.InstallLocation.LCase() == y.InstallLocation.LCase() &&
				is32BitEquals;
		}

		public int GetHashCode(Software obj)
        {
            var hc = new HashCode();
            hc.Add(obj.AssetId);
            hc.Add(obj.SoftwareUniId);
            // Null strings hash as empty and are lower-cased, and a null MSI hashes as false.
            hc.Add((obj.SoftwareVersion ?? string.Empty).ToLowerInvariant());
            hc.Add(obj.MSI ?? false);
            hc.Add(obj.MsStore);
            hc.Add((obj.InstallLocation ?? string.Empty).ToLowerInvariant());
            // In wildcard mode bitness stays out of the hash, because a null value can equal true
            // or false and equal items must hash alike.
            if (!_wildcardNullIs32Bit) hc.Add(obj.Is32Bit);

            return hc.ToHashCode();
		}
	}
}
