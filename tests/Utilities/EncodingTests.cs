/*
 * Round-trips text through the encryption, compression and signing helpers, and checks a few
 * standalone hashing and XML utilities. Each round trip pairs an encode call with its matching
 * decode call, so a failure means one side's format changed. The shared Text mixes non-ASCII
 * letters, which UTF-8 stores in two bytes each, with repeated digit runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Ralvorix.Service.Utilities.Compression;
using Ralvorix.Service.Utilities.Encryption;
using Ralvorix.Service.Utilities.Hashing;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.Xml;
using Ralvorix.Service.Utilities.Zipping;
using Xunit;

namespace Ralvorix.Tests.Utilities
{
    public class EncodingTests
    {
        private const string Text = "Ralvorix scan data ÄÖÜ 0123456789 0123456789 0123456789";

        [Fact]
        public void EncodersAndCompressorsRoundTrip()
        {
            // The key is the bytes 0 to 31 (32 bytes) and the IV is its first 16 bytes, so
            // encryption is repeatable between runs.
            var key = Enumerable.Range(0, 32).Select(i => (byte)i).ToArray();
            var iv = key.Take(16).ToArray();
            var plain = Encoding.UTF8.GetBytes(Text);
            var aes = AesEncryption.SymmetricEncrypt(plain, key, iv);
            Assert.NotEqual(plain, aes);
            Assert.Equal(plain, AesEncryption.SymmetricDecrypt(aes, key, iv));

            // DataEncryption is disposable and is built without a key here. Encrypt returns a
            // string, and Decrypt must restore the exact text.
            using (var data = new DataEncryption())
            {
                var encrypted = data.Encrypt(Text);
                Assert.NotEqual(Text, encrypted);
                Assert.Equal(Text, data.Decrypt(encrypted));
            }

            using (var rsa = new RsaEncryption(1024))
            {
                Assert.Equal(Text, rsa.Decrypt(rsa.Encrypt(Text)));
            }

            Assert.Equal(Text, LZ4.UnpickleToString(LZ4.Pickle(Text)));
            Assert.Equal(Text, ZippingUtils.DecompressToString(ZippingUtils.CompressString(Text)));
            // Zip gets the UTF-8 bytes, and DecodeCompressedStream must unzip the stream and
            // decode it back to the same string.
            Assert.Equal(Text, MyStrings.DecodeCompressedStream(new MemoryStream(ZippingUtils.Zip(plain))));
        }

        [Fact]
        public void SignatureHoldsOnlyForUntouchedDataAndPublicKeyTravels()
        {
            var data = Encoding.UTF8.GetBytes(Text);
            var signer = new DigitalSignature();
            var signature = signer.SignData(data);
            // VerifySignature takes a SHA-256 hash of the data, not the data itself, so the hash
            // is computed here.
            var hash = SHA256.Create().ComputeHash(data);
            Assert.True(signer.VerifySignature(signature, hash));
            // Flipping the lowest bit of the first signature byte must make verification fail.
            signature[0] ^= 1;
            Assert.False(signer.VerifySignature(signature, hash));

            var key = new RsaKey();
            var publicOnly = new RsaKey();
            publicOnly.ImportPublicKey(key.ExportPublicKey());
            // The encrypting side holds only the imported public key, and the full key decrypts.
            // The bytes are read as UTF-16, which the assertion expects Encrypt(string) to have
            // used.
            Assert.Equal(Text, Encoding.Unicode.GetString(key.Decrypt(publicOnly.Encrypt(Text))));
            // Without the private key, decryption must throw a CryptographicException.
            Assert.ThrowsAny<CryptographicException>(() => publicOnly.Decrypt(key.Encrypt(Text)));
        }

        [Fact]
        public void Sha1GivesTheStandardDigest()
        {
            // The expected digest is 40 lowercase hex characters.
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", Sha1Hasher.GetSHA1("abc"));
        }

        [Fact]
        public void CleaningXmlTextDropsOnlyInvalidCharacters()
        {
            // U+0001 and U+FFFF are not allowed in XML 1.0. Only those two are removed; the rest
            // is kept, including the space after the colon.
            Assert.Equal("<error>Invalid query: select * from Win32_Foo</error>",
                XmlUtils.CleanInvalidXmlChars("<error>Invalid query:\u0001 select * from Win32_Foo\uffff</error>"));
        }

        [Fact]
        public void DataEncryptionRefusesAShortKey()
        {
            // The constructor checks the key length and must refuse a 16-byte key with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new DataEncryption(new byte[16]));
        }
    }
}
