/*
 * Encodes passwords with AES under one fixed key, decodes them again, and re-encodes values
 * produced by another PasswordEncoder under this key. EncodePassword emits Base64 of a fresh
 * random 16-byte IV followed by the ciphertext, and reports _keyHash as the key identifier.
 * DecodePassword splits that layout apart and decrypts through DecryptByteArray, first with PKCS7
 * and then without padding. The two static Symmetric methods take their key and IV from the
 * caller.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace Ralvorix.Service.Utilities.Encryption;

public sealed class AesEncryption : PasswordEncoder
{
    private readonly byte[] _key;
    /// <summary>
    /// Identifier reported with every encoded value; CanDecodeWithKeyHash accepts only values
    /// tagged with this exact number.
    /// </summary>
    private readonly int _keyHash;

    public AesEncryption( byte[] key, int keyHash )
    {
        _key = key;
        _keyHash = keyHash;
    }

    /// <summary>
    /// Decodes with the given encoder and re-encodes under this key, so the returned hash is
    /// _keyHash.
    /// </summary>
    internal override ( string, int? ) Rotate( string encoded, int? keyHash, PasswordEncoder decoder )
    {
        var plain = decoder.DecodePassword( encoded, keyHash );
        var now = EncodePassword( plain, out var newHash );

        return ( now, newHash );
    }

    // Symmetric Encrypt
    public static byte[] SymmetricEncrypt( byte[] dataToEncrypt, byte[] key, byte[] iv )
    {
        using var aes = Aes.Create();
        aes.Key = key;

        // Uses the Aes defaults, CBC with PKCS7 padding, so the output is the input rounded up to
        // the next 16-byte multiple: 20 bytes in give 32 out, and 16 bytes in also give 32.
        using var encryptor = aes.CreateEncryptor( key, iv );
        return encryptor.TransformFinalBlock( dataToEncrypt, 0, dataToEncrypt.Length );
    }

    // Symmetric Decrypt
    public static byte[] SymmetricDecrypt( byte[] dataToDecrypt, byte[] key, byte[] iv )
    {
        using var aes = Aes.Create();
        aes.Key = key;

        using var decryptor = aes.CreateDecryptor( key, iv );
        return decryptor.TransformFinalBlock( dataToDecrypt, 0, dataToDecrypt.Length );
    }

    private static string DecryptByteArray( byte[] cipherText, Aes aes, PaddingMode paddingMode )
    {
        var strOut = string.Empty;

        try
        {
            aes.Padding = paddingMode;
            // The decryptor uses the Key and IV already set on aes, together with the padding
            // assigned just above.
            using var dec = aes.CreateDecryptor();

            using ( var memoryStream = new MemoryStream( cipherText ) )
            using ( var cryptoStream = new CryptoStream( memoryStream, dec, CryptoStreamMode.Read ) )
            using ( var sr = new StreamReader( cryptoStream ) )
            {
                // StreamReader decodes as UTF-8 by default, which matches the UTF-8 bytes that
                // EncodePassword encrypts.
                strOut = sr.ReadToEnd();
            }
        }
        catch ( Exception )
        {
            // DecodePassword retries without padding, and its callers try other keys
            throw;
        }

        return strOut;
    }

    internal override string EncodePassword( string password )
    {
        return EncodePassword( password, out _ );
    }

    internal override string EncodePassword( string password, out int? keyHash )
    {
        // Just apply standard PKCS7 padding. Inverse does not need the original random block data anyway..
        using var aes = Aes.Create();
        aes.Key = _key;

        keyHash = _keyHash;
        var passwordBytes = System.Text.Encoding.UTF8.GetBytes( password );
        using var encryptor = aes.CreateEncryptor();
        var encodedData = encryptor.TransformFinalBlock( passwordBytes, 0, passwordBytes.Length );

        // array with IV + data bytes
        var array = new byte[ aes.IV.Length + encodedData.Length ];

        // array with IV
        aes.IV.CopyTo( array, 0 );
        // array with IV and data
        encodedData.CopyTo( array, aes.IV.Length );

        // return Base64 version
        return Convert.ToBase64String( array );
    }

    internal override bool CanDecodeWithKeyHash( int? keyHash )
    {
        return keyHash == _keyHash;
    }

    internal override string DecodePassword( string encoded, int? keyHash )
    {
        var plain = encoded.Replace( '_', '/' );
        var encodedData = Convert.FromBase64String( plain );

        // The first 16 bytes are the IV; input shorter than that makes the next array size
        // negative, and the allocation throws.
        var iv = new byte[128 / 8];
        var encodedText = new byte[encodedData.Length - iv.Length];

        // get iv
        Array.Copy( encodedData, 0, iv, 0, iv.Length );

        // get encoded data
        Array.Copy( encodedData, iv.Length, encodedText, 0, encodedText.Length );

        using var aes = new AesManaged();
        aes.Key = _key;
        aes.IV = iv;

        // Any exception from the PKCS7 pass leads to a second pass without padding, which returns
        // every decrypted byte as text; an exception in that pass reaches the caller.
        try
        {
            // also apply standard PKCS7 as with encryption
            return DecryptByteArray( encodedText, aes, PaddingMode.PKCS7 );
        }
        catch ( Exception ex )
        {
            // Backwards compatibility
            return DecryptByteArray( encodedText, aes, PaddingMode.None );
        }
    }
}
