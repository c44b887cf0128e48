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
            string text2 = string.Empty;
            using (SHA1CryptoServiceProvider sHA1CryptoServiceProvider = new SHA1CryptoServiceProvider())
            {
                try
                {
                    byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
                    byte[] array = sHA1CryptoServiceProvider.ComputeHash(bytes);
                    byte[] array2 = array;
                    foreach (byte b in array2)
                    {
                        text2 += b.ToString("x2");
                    }
                    return text2;
                }
                catch
                {
                    return text2;
                }
            }
        }

        public static string GenerateHash(string filePath)
        {
            string text = string.Empty;
            using (SHA1CryptoServiceProvider sHA1CryptoServiceProvider = new SHA1CryptoServiceProvider())
            {
                try
                {
                    byte[] value = File.ReadAllBytes(filePath);
                    return BitConverter.ToString(sHA1CryptoServiceProvider.ComputeHash(value));
                }
                catch (Exception exception)
                {
                    Logger.Error(exception);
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
            using (SHA1CryptoServiceProvider sHA1CryptoServiceProvider = new SHA1CryptoServiceProvider())
            {
                try
                {
                    return BitConverter.ToString(sHA1CryptoServiceProvider.ComputeHash(dataStream)).Equals(hash);
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
    }
}
