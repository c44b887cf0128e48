/*
 * Returns the SHA-1 hash of a string as lowercase hexadecimal text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Utilities.Hashing
{
    public static class Sha1Hasher
    {
        #region Public Methods

        public static string GetSHA1(string text)
        {
            var hash = new StringBuilder();
            using (SHA1 sha1Hash = SHA1.Create())
            {
                try
                {
                    // ASCII encoding turns each non-ASCII character into '?' before hashing.
                    var bytes = Encoding.ASCII.GetBytes(text);
                    var hashBytes = sha1Hash.ComputeHash(bytes);

                    foreach (var b in hashBytes)
                    {
                        // Two hex digits per byte turn the 20-byte digest into 40 characters.
                        hash.Append(b.ToString("x2"));
                    }
                }
                catch (Exception e)
                {
                    // Errors are logged, not thrown, and the method then returns whatever hex has
                    // been built so far, which may be an empty string.
                    Logger.Error("Error occurred when generating SHA1 hash.", e);
                }

                return hash.ToString();
            }
        }
        #endregion
    }
}
