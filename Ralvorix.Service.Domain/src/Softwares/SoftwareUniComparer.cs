/*
 * Treats two SoftwareUni entries as the same when OSType matches and their name, publisher and
 * application id match after NormalizeString. GetHashCode combines the same normalized values, so
 * equal entries hash alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ralvorix.Service.Domain.Softwares
{
    public class SoftwareUniComparer : IEqualityComparer<SoftwareUni>
    {
        public bool Equals(SoftwareUni x, SoftwareUni y)
        {
            if (ReferenceEquals(x, y))
                return true;

            if (x == null)
                return false;

            if (y == null)
                return false;

            if (x.GetType() != y.GetType())
                return false;

            return NormalizeString(x.SoftwareName).Equals(NormalizeString(y.SoftwareName), StringComparison.InvariantCulture) &&
                   NormalizeString(x.SoftwarePublisher).Equals(NormalizeString(y.SoftwarePublisher), StringComparison.InvariantCulture) &&
                   NormalizeString(x.ApplicationId).Equals(NormalizeString(y.ApplicationId), StringComparison.InvariantCulture) &&
                   x.OSType == y.OSType;
        }

        /// <summary>
        /// Null, empty or whitespace-only input becomes an empty string; other input is not
        /// trimmed, so surrounding spaces still count.
        /// </summary>
        public static string NormalizeString(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return string.Empty;

            // Decomposes the text, drops combining accent marks, recomposes what is left and
            // lower-cases it, so "Café" and "CAFE" both become "cafe".
            return new string(
                    s.Normalize(NormalizationForm.FormD)
                     .Where(ch => char.GetUnicodeCategory(ch) != System.Globalization.UnicodeCategory.NonSpacingMark)
                     .ToArray()
                ).Normalize(NormalizationForm.FormC)
                .ToLowerInvariant();
        }

        public int GetHashCode(SoftwareUni obj)
        {
            var normalizedName = NormalizeString(obj.SoftwareName);
            var normalizedPublisher = NormalizeString(obj.SoftwarePublisher);
            var normalizedAppId = NormalizeString(obj.ApplicationId);

            return System.HashCode.Combine(normalizedName, normalizedPublisher, obj.OSType, normalizedAppId);
        }
    }
}
