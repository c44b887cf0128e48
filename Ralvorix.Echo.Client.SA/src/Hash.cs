/*
 * SHA-1 helpers in two text formats: GetSHA1 turns a string's ASCII bytes into lowercase hex with
 * no separators, while GenerateHash (file bytes) and VerifyHash (stream) both use BitConverter's
 * uppercase, hyphen-separated form, so only those two outputs compare equal.
 */
using Ralvorix.Service.Logging;
using System;
using System.IO;
using System.Security.Cryptography;

namespace Ralvorix.Echo.Client.SA
{
    public static class Hash
    {
        public static string GetSHA1(string text)
        {
            string hash = string.Empty;
            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                try
                {
                    // Characters outside ASCII become '?', so different strings can hash alike;
                    // null text throws here and yields the empty string.
                    byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
                    byte[] hashBytes = sha1.ComputeHash(bytes);
                    foreach (byte b in hashBytes)
                    {
                        // Each of the 20 digest bytes adds two lowercase digits, giving 40
                        // characters.
                        hash += b.ToString("x2");
                    }
                    return hash;
                }
                catch
                {
                    return hash;
                }
            }
        }

        public static string GenerateHash(string filePath)
        {
            string text = string.Empty;
            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                try
                {
                    byte[] value = File.ReadAllBytes(filePath);
                    // 20 bytes become uppercase pairs joined by hyphens: 40 digits plus 19
                    // hyphens, 59 characters.
                    return BitConverter.ToString(sha1.ComputeHash(value));
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
                    // Failures are logged and yield an empty string.
                    return text;
                }
            }
        }

        public static bool VerifyHash(MemoryStream dataStream, string hash)
        {
            if (string.IsNullOrEmpty(hash) || dataStream == null)
            {
                return false;
            }
            using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
            {
                try
                {
                    // Hashing starts at the stream's current position, so callers must rewind
                    // first; the comparison is case-sensitive.
                    return BitConverter.ToString(sha1.ComputeHash(dataStream)).Equals(hash);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
