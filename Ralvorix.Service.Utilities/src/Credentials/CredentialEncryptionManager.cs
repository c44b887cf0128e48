/*
 * Manages the encoders that encode and decode stored credential passwords. Each full constructor
 * builds a static-key XTEA encoder and then picks the credential encoder: either that static
 * encoder, or one keyed from a key file, using XTEA with a SHA-256 derived key for version 0 and
 * AES with HKDF-derived material for other versions. Decoding tries the credential encoder first
 * and then a sibling encoder of the other kind, so passwords encoded under either scheme can still
 * be read. Rotate re-encodes a password taken from another manager with this manager's credential
 * encoder.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Converters;
using Ralvorix.Service.Utilities.Encryption;
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;

namespace Ralvorix.Service.Utilities.Credentials
{
    public partial class CredentialEncryptionManager : ICredentialEncryptionManager
    {
        /// <summary>
        /// Set by CreatePasswordEncoders and replaceable through the CredentialEncryption setter;
        /// it stays null after the parameterless constructor.
        /// </summary>
        private PasswordEncoder _credentialEncryption;
        private readonly PasswordEncoder _staticKeyEncryption;
        private int? _credentialEncryptionHash;
        private readonly int _credentialEncryptionVersion;

        /// <summary>
        /// Upper bound checked by HasKeyForVersion, so valid versions run from 0 to 1 inclusive.
        /// </summary>
        internal const int HighestEncryptionVersion = 1;

        public CredentialEncryptionManager() { }

        public CredentialEncryptionManager(
            bool useFileEncryption,
            int encryptionVersion) : this()
        {
            // Must be assigned before CreatePasswordEncoders runs, because that method either
            // reuses this encoder or, for version 0, mixes its Key into the file-derived key.
            _staticKeyEncryption = new XTeaEncryption(encryptionVersion, emptyPassword: true);
            _credentialEncryptionVersion = encryptionVersion;
            // A null key path makes the file branch use ralvorix.key in the application base
            // directory.
            CreatePasswordEncoders(useFileEncryption, encryptionVersion, null);
        }

        internal CredentialEncryptionManager(
            bool useFileEncryption,
            int encryptionVersion,
            string keyFilePath) : this()
        {
            _staticKeyEncryption = new XTeaEncryption(encryptionVersion, emptyPassword: true);
            _credentialEncryptionVersion = encryptionVersion;
            CreatePasswordEncoders(useFileEncryption, encryptionVersion, keyFilePath);
        }

        private void CreatePasswordEncoders(
            bool useFileEncryption,
            int encryptionVersion,
            string keyFilePath)
        {
            // Look for encryption key
            if (!useFileEncryption)
            {
                Logger.DBG("Using static key.");
                _credentialEncryption = _staticKeyEncryption;
            }
            else
            {
                // An empty or null path falls back to ralvorix.key in the application base
                // directory.
                var filePath = string.IsNullOrEmpty(keyFilePath) ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ralvorix.key") : keyFilePath;
                // A missing key file is generated here, so the first run with file encryption
                // creates the key that later runs read back.
                if (!File.Exists(filePath))
                {
                    // Create 1KB of randomness
                    Logger.DBG("Generating encryption file with RandomNumberGenerator.");
                    CreateRandomFile(filePath);
                }

                var file = File.ReadAllBytes(filePath);

                if (encryptionVersion == 0)
                {
                    Logger.DBG("Generating encryption key using SHA256 and encryption file.");
                    using var sha = SHA256.Create();
                    // The key input is the static key bytes followed by the 32-byte SHA-256 hash
                    // of the key file; a second SHA-256 over that input gives the XTEA key.
                    byte[] dto = [.. _staticKeyEncryption.Key, .. sha.ComputeHash(file)];

                    using var sha2 = SHA256.Create();
                    if (dto.Length > 0)
                    {
                        _credentialEncryption = new XTeaEncryption(sha2.ComputeHash(dto), encryptionVersion, true);
                    }
                    else
                    {
                        throw new Exception("Failed to compute key via Single Hash.");
                    }
                }
                else
                {
                    Logger.DBG("Generating encryption key using HKDF and encryption file.");
                    // Any version other than 0 takes this branch, including versions above
                    // HighestEncryptionVersion.
                    var (hkdfKey, hkdfHash) = DeriveAesKeyMaterial(file, encryptionVersion);
                    _credentialEncryption = new AesEncryption(hkdfKey, emptyPassword: true, hkdfHash);
                }
            }
        }

        internal static bool HasKeyForVersion(int version) =>
           version is >= 0 and <= HighestEncryptionVersion;

        private static byte[] GetStaticKeyForVersion(int version)
        {
            var key = new byte[AesEncryption.AesKeySize / 8];
            var key192 = new byte[AesEncryption.AesKeySize / 8];
            switch (version)
            {
                case 1:
                    key = new byte[AesEncryption.AesKeySize / 8]; // placeholder for the version 1 static key
                    break;
                case 0:
                    foreach (var b in BigEndianBitConverter.BytesFromString("<static-key-placeholder>"))
                    {
                        key[b] = b;
                    }
                    key192 = key;
                    break;
            }

            return key192;
        }

        public PasswordEncoder CredentialEncryption { get => _credentialEncryption; set => _credentialEncryption = value; }
        public PasswordEncoder StaticKeyEncryption => _staticKeyEncryption;
        public int? CredentialEncryptionHash => _credentialEncryptionHash;

        private void SetCredentialEncryptionHash(int? hash)
        {
            _credentialEncryptionHash = hash;
        }

        /// <summary>
        /// If the direct rotation fails with a recognised decode error, the password is decoded by
        /// the other manager's TryDecodePassword and encoded again with this manager's encoder,
        /// giving the new hash; an InvalidOperationException from that decode is passed on to the
        /// caller.
        /// </summary>
        internal (string decodedPassword, int? hash) Rotate(
            string encoded,
            int? keyHash,
            CredentialEncryptionManager decoder)
        {
            try
            {
                return CredentialEncryption.Rotate(encoded, keyHash, decoder.CredentialEncryption);
            }
            catch (Exception ex)
            when (ShouldTryDecodePassword(ex))
            {
                Logger.DBG($"keyHash=\"{keyHash}\" ~ DecodePassword failed with {ex.Message}");

                var decodedPassword = decoder.TryDecodePassword(encoded, keyHash);
                // Encodes the (maybe) already decoded password
                return (CredentialEncryption.EncodePassword(decodedPassword, out var hash), hash);
            }
        }

        /// <summary>
        /// Tries to decode the password.
        /// </summary>
        /// <param name="encoded">Encoded password obtained from another instance that needs to be decoded.</param>
        /// <param name="keyHash">Hash of the key that was used to encode the password by the other instance. Used to find the correct key version.</param>
        /// <returns>The decoded password.</returns>
        /// <exception cref="InvalidOperationException">If the password could not be decoded with any available key, regardless of version.</exception>
        public string TryDecodePassword(string encoded, int? keyHash)
        {
            // This occurs, if password has not been sent.
            if (string.IsNullOrEmpty(encoded))
            {
                // Returns an empty string rather than throwing, so a password that was never sent
                // decodes to empty.
                return string.Empty;
            }

            // The current encoder is tried before the sibling; the sibling is built only when the
            // current encoder fails.
            if (TryCurrentEncoder(encoded, keyHash, out var password) ||
                TrySiblingEncoder(encoded, keyHash, out password))
            {
                return password;
            }

            // Reached when both encoders failed with recognised errors; any other exception type
            // is not caught on the way and reaches the caller directly.
            throw new InvalidOperationException($"Failed to decode keyHash={keyHash}.");
        }

        private bool TryCurrentEncoder(
            string encoded,
            int? keyHash,
            out string decodedPassword)
        {
            try
            {
                decodedPassword = CredentialEncryption.DecodePassword(encoded, keyHash);
                return true;
            }
            catch (Exception ex)
            when (ShouldTryDecodePassword(ex))
            {
                Logger.DBG($"keyHash=\"{keyHash}\" ~ DecodePassword failed with {ex.Message}");
                decodedPassword = null;
                return false;
            }
        }

        /// <summary>
        /// Tries to fall back onto a sibling encoder, instead of using the current encoder.
        /// </summary>
        /// <param name="encoded">Encoded password obtained from another instance that needs to be decoded.</param>
        /// <param name="keyHash">Hash of the key that was used to encode the password by the other instance. Used to find the correct key version.</param>
        /// <param name="decodedPassword">Decoded password that was successfully decoded.</param>
        /// <returns>Boolean value indicating whether the decoding was successful.</returns>
        private bool TrySiblingEncoder(
            string encoded,
            int? keyHash,
            out string decodedPassword)
        {
            try
            {
                // Sibling returns null when no fallback applies, which falls through to the false
                // result.
                if (Sibling() is { } current)
                {
                    // XTEA encoders are given a null hash, so the hash written by an AES encoder
                    // is not passed to them.
                    var otherHash = FixupHashForEncoderType(keyHash, current);
                    decodedPassword = current.DecodePassword(encoded, otherHash);
                    Logger.DBG($"Using fallback encoder keyHash=\"{otherHash}\"; encoder=\"{current.GetType().Name}\"");
                    return true;
                }
            }
            catch (Exception ex)
            when (ShouldTryDecodePassword(ex))
            {
                Logger.DBG($"keyHash=\"{keyHash}\" ~ DecodePassword failed with {ex.Message}");
            }

            decodedPassword = null;
            return false;
        }

        private PasswordEncoder Sibling()
        {
            // An AES credential encoder falls back to the static-key XTEA encoder.
            if (CredentialEncryption is AesEncryption)
            {
                return _staticKeyEncryption;
            }

            if (CredentialEncryption is XTeaEncryption)
            {
                // Only the default key file location is checked here, even when this manager was
                // built from a different key path.
                if (DoesEncryptionFileExist())
                {
                    try
                    {
                        // Because the file was just found to exist, this constructor reads it
                        // rather than generating a new one; the result is used only if the version
                        // led to an AES encoder.
                        var manager = new CredentialEncryptionManager(true, _credentialEncryptionVersion);
                        if (manager.CredentialEncryption is AesEncryption)
                        {
                            return manager.CredentialEncryption;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Construction failures are logged and swallowed, so the caller sees no
                        // sibling instead of an exception.
                        Logger.DBG($"Unable to create a new survey encryption manager to create the XTeaEncryption sibling: {ex.Message}");
                    }
                }
            }

            return null;
        }

        private static int? FixupHashForEncoderType(int? keyHash, PasswordEncoder encoder)
        {
            return encoder switch
            {
                AesEncryption => keyHash,
                XTeaEncryption => null,
                _ => keyHash
            };
        }

        private static bool ShouldTryDecodePassword(Exception ex)
        {
            // Matches either known message fragments or cryptography, argument and format
            // exceptions; anything else is treated as a real failure and not retried with another
            // encoder.
            return ex.Message.Contains("Unable to decode password") ||
                   ex.Message.Contains("doesn't exist") ||
                   ex.Message.Contains("doesn't match") ||
                   ex is CryptographicException or ArgumentException or FormatException;
        }

        private static void CreateRandomFile(string fileName)
        {
            // 1024 random bytes; GetNonZeroBytes leaves no zero byte among them.
            var randomNumber = new byte[1 * 1024];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetNonZeroBytes(randomNumber);
            }

            // Missing parent directories are created so File.Create can write to a new path.
            var dirPath = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(dirPath) && !Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }

            // File.Create replaces any existing file at this path.
            using var fs = File.Create(fileName);
            using BinaryWriter bw = new BinaryWriter(fs);
            bw.Write(randomNumber);
        }

        public static bool DoesEncryptionFileExist() => File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ralvorix.key"));
    }
}
