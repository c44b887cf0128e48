/*
 * Produces peppered SHA-512 hashes of strings. It passes hash-membership and license-hash checks
 * to an IHashExtensionCache, which it resolves from Bootstrapper on each call. EntryLookup wraps a
 * prepared set of hashed strings, so repeated lookups can reuse that set instead of rebuilding it
 * from resource content.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System;
using System.Text;


namespace Ralvorix.Service.Utilities.Hashing
{
    public static class Hash
    {
        /// <summary>
        /// Pepper appended by the single-argument HashString overload.
        /// </summary>
        private static readonly Data.Cryptography.ISecreted<byte> _pepper = new Data.Cryptography.Secreted<byte>("PEPPER_PLACEHOLDER");

        private static readonly IEnumerable<string> LicenseFiles = new List<string>(new string[] {
            @"|5~sbf6|ki-Jks 7o|o/ OOO OOO OOO OOO OOO OOO",
            @"|5~sbf6|5v}0%H~"
        });

        #region Public Methods
        /// <summary>
        /// Uses the stored pepper and returns the hash bytes decoded as UTF-8 text instead of
        /// Base64.
        /// </summary>
        public static string? HashString(string input)
        {
            return HashString(input, _pepper.Data(), true);
        }

        /// <summary>
        /// Hashes the UTF-8 bytes of the input followed by the pepper bytes; by default the 64-byte
        /// SHA-512 digest becomes an 88-character Base64 string.
        /// </summary>
        public static string? HashString(string input, byte[] pepper, bool returnUtf8 = false)
        {
            var pepperedString = Encoding.UTF8.GetBytes(input).Concat(pepper).ToArray();

            var hash = SHA512.Create().ComputeHash(pepperedString);

            return returnUtf8 ? Encoding.UTF8.GetString(hash) : Convert.ToBase64String(hash);
        }

        /// <summary>
        /// This method and the four after it each resolve the cache and delegate to it; the
        /// EntryLookup overloads take a prebuilt set instead of raw resource content.
        /// </summary>
        public static bool ContainsHash(string resourceContent, string stringToTest)
        {
            return Bootstrapper.Resolve<ILib.BootstrapperExtensions.IHashExtensionCache>().ContainsHash_Build(resourceContent, stringToTest);
        }

        public static bool ContainsHash(EntryLookup entries, string stringToTest)
        {
            return Bootstrapper.Resolve<ILib.BootstrapperExtensions.IHashExtensionCache>().ContainsHash_Lookup(entries, stringToTest);
        }

        public static bool LicenseHashMatch(string resourceContent, string stringToTest)
        {
            return Bootstrapper.Resolve<ILib.BootstrapperExtensions.IHashExtensionCache>().LicenseHashMatch_Build(resourceContent, stringToTest);
        }

        public static bool LicenseHashMatch(EntryLookup entries, string stringToTest)
        {
            return Bootstrapper.Resolve<ILib.BootstrapperExtensions.IHashExtensionCache>().LicenseHashMatch_Lookup(entries, stringToTest);
        }

        public static EntryLookup CreateEntryLookup(string resourceContent)
        {
            return Bootstrapper.Resolve<ILib.BootstrapperExtensions.IHashExtensionCache>().CreateEntryLookup(resourceContent);
        }

        public sealed class EntryLookup
        {
            private readonly HashSet<string> entries;

            internal EntryLookup(HashSet<string> entries)
            {
                this.entries = entries;
            }

            /// <summary>
            /// Checks for an exact match against the wrapped set, using the comparer the set was
            /// created with.
            /// </summary>
            internal bool Contains(string hashedString)
            {
                return this.entries.Contains(hashedString);
            }
        }
        #endregion

    }
}
