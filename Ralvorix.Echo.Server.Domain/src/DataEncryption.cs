/*
 * Encrypts and decrypts byte arrays with AES, using a 256-bit key and a 128-bit IV that both come
 * from one constant string. Every instance therefore has the same parameters, and data encrypted
 * by one instance decrypts with any other. The constructor builds one provider, and Encrypt and
 * Decrypt each create a fresh transform from it per call. Dispose releases that provider, so it
 * must come after the last Encrypt or Decrypt.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

namespace Ralvorix.Echo.Server.Domain
{
    /// <summary>
    ///     Class for data encryption/decryption.
    /// </summary>
    internal class DataEncryption : IDisposable
    {
        private readonly AesCryptoServiceProvider _cryptoServiceProvider;
        private bool _disposed;

        [Obfuscation(Feature = "virtualization", Exclude = false)]
        private const string EncryptionString = "<ENCRYPTION-KEY-PLACEHOLDER-AT-LEAST-32-BYTES>";

        /// <summary>
        ///     Class constructor
        /// </summary>
        public DataEncryption()
        {
            const int blockSize = 128;
            const int keySize = 256;
            byte[] encryptionStringBytes= Encoding.UTF8.GetBytes(EncryptionString);
            // The key is the first 32 bytes of the UTF-8 encoding, so the constant must encode to
            // at least 32 bytes to fill the 256-bit key size set below.
            byte[] encryptionKey = encryptionStringBytes.Take(keySize / 8).ToArray();
            // The IV is the first 16 of those same bytes in reverse order.
            byte[] encryptionIv = encryptionStringBytes.Take(blockSize / 8).Reverse().ToArray();

            _cryptoServiceProvider = new AesCryptoServiceProvider
            {
                BlockSize = blockSize,
                KeySize = keySize,
                Key = encryptionKey,
                IV = encryptionIv,
                Padding = PaddingMode.PKCS7
            };
        }

        /// <summary>
        ///     Encrypts given data
        /// </summary>
        /// <param name="input">The unencrypted data</param>
        /// <returns>The encrypted data</returns>
        internal byte[] Encrypt(byte[] input)
        {
            using (var encryptor = _cryptoServiceProvider.CreateEncryptor(_cryptoServiceProvider.Key, _cryptoServiceProvider.IV))
            using (var msEncrypt = new MemoryStream())
            using (var encryptStream = new CryptoStream(msEncrypt, encryptor, CryptoStreamMode.Write))
            {
                encryptStream.Write(input, 0, input.Length);
                // FlushFinalBlock writes the last block with PKCS7 padding, which always adds 1 to
                // 16 bytes: a 20-byte input gives 32 bytes, and a 16-byte input also gives 32.
                encryptStream.FlushFinalBlock();

                return msEncrypt.ToArray();
            }
        }

        /// <summary>
        ///     Decrypts given data
        /// </summary>
        /// <param name="input">The encrypted data</param>
        /// <returns>The unencrypted data</returns>
        internal byte[] Decrypt(byte[] input)
        {
            // Input must be the output of Encrypt, or data made with the same key and IV.
            using (var decryptor = _cryptoServiceProvider.CreateDecryptor(_cryptoServiceProvider.Key, _cryptoServiceProvider.IV))
            using (var msDecrypt = new MemoryStream())
            using (var decryptStream = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write))
            {
                decryptStream.Write(input, 0, input.Length);
                // FlushFinalBlock checks and strips the PKCS7 padding, and throws when the input
                // does not end in valid padding.
                decryptStream.FlushFinalBlock();

                return msDecrypt.ToArray();
            }
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls return here, so the provider is disposed at most once.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _cryptoServiceProvider?.Dispose();
            }

            _disposed = true;
        }
    }
}
