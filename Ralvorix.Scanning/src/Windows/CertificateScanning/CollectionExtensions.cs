/*
 * Adds an IsEmpty test to collections, true exactly when Count is zero.
 */
using System.Collections.Generic;

namespace Ralvorix.Scanning.Windows.CertificateScanning
{
    internal static class CollectionExtensions
    {
        public static bool IsEmpty<T>(this ICollection<T> collection)
        {
            return collection.Count == 0;
        }
    }
}
