/*
 * Encrypts and decrypts bytes, or strings as UTF-16 text carried in Base64, with AES-256 in the
 * provider's default mode and PKCS7 padding. Both the key and the IV come from one byte array
 * handed to SetupProvider, which each constructor calls once. Every Encrypt and Decrypt call
 * builds a fresh transform from that provider, so output can only be decrypted by an instance
 * built from the same bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Ralvorix.Service.Utilities.Encryption
{
    public class DataEncryption : IDataEncryption, IDisposable
    {
        private static readonly Encoding m_encoding = Encoding.Unicode;
        private AesCryptoServiceProvider m_aes;
        private string m_interimKey;


        public DataEncryption()
        {
            CreateEmptyAesKey();
            // m_interimKey is encoded as UTF-16 here, so it must hold at least 16 characters to
            // reach the 32 bytes SetupProvider demands.
            SetupProvider(m_encoding.GetBytes(m_interimKey));
        }

        public DataEncryption(byte[] key)
        {
            SetupProvider(key);
        }

        public string Encrypt(string input)
        {
            return Convert.ToBase64String(Encrypt(m_encoding.GetBytes(input)));
        }

        public byte[] Encrypt(byte[] input)
        {
            using (ICryptoTransform transform = m_aes.CreateEncryptor(m_aes.Key, m_aes.IV))
            {
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                    {
                        cs.Write(input, 0, input.Length);
                        // FlushFinalBlock writes the padded last block: 10 input bytes come out as
                        // 16, and 16 come out as 32.
                        cs.FlushFinalBlock();
                        return ms.ToArray();
                    }
                }
            }
        }

        public string Decrypt(string input)
        {
            return m_encoding.GetString(Decrypt(Convert.FromBase64String(input)));
        }

        public byte[] Decrypt(byte[] input)
        {
            using (ICryptoTransform transform = m_aes.CreateDecryptor(m_aes.Key, m_aes.IV))
            {
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                    {
                        cs.Write(input, 0, input.Length);
                        // Here the final flush strips the padding, and it throws
                        // CryptographicException if the padding is not valid.
                        cs.FlushFinalBlock();
                        return ms.ToArray();
                    }
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_aes?.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void SetupProvider(byte[] format)
        {
            if (format.Length < 32)
            {
                throw new ArgumentException("format", "Invalid key length");
            }

            m_aes = new AesCryptoServiceProvider
            {
                BlockSize = 128,
                KeySize = 256,
                Key = format.Take(32).ToArray(),
                IV = format.Take(16).Reverse().ToArray(),
                Padding = PaddingMode.PKCS7
            };
        }

        private void CreateEmptyAesKey()
        {
            DynamicCallHost.L().bta(DynamicCallHost.acc(), "4Li#7]tD+n", new object[] { this });
        }
    }
}
