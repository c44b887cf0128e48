/*
 * Encodes and decodes passwords with AES under one of fifteen fixed keys chosen by version number.
 * The output is Base64 of a random 16-byte IV followed by the ciphertext, with '/' swapped for
 * '_'. DecodePassword must run with the same version and padding setting as the encoding instance.
 * Rotate moves a value from another encoder to this one. The static helpers separately run a
 * 32-round routine on two-word, 8-byte blocks with a 16-byte key, sharing the static delta and
 * round count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Ralvorix.Service.Utilities.Encryption;

public sealed class XTeaEncryption : PasswordEncoder
{
    /// <summary>
    /// With padding off, EncodePassword only succeeds for text whose UTF-8 length is a multiple of
    /// 16 bytes, because the final AES block cannot be completed otherwise.
    /// </summary>
    private readonly bool _padded;
    private readonly byte[] _key;

    private static uint _delta;
    private static uint _rounds;
    private static Dictionary<int, byte[]> _keys;

    /// <summary>
    /// A version missing from _keys, which is anything outside 2 to 16, throws
    /// KeyNotFoundException.
    /// </summary>
    public XTeaEncryption( int encryptionVersion, bool padded = true )
    {
        _key = _keys[encryptionVersion];
        _padded = padded;
    }

    static XTeaEncryption()
    {
        _delta = 0x9E3779B9;
        _rounds = 32;

        // Each character becomes one byte, and the resulting length must be a valid AES key size
        // for encoding and decoding.
        _keys = new Dictionary<int, byte[]>
                {
                    {2, "PLACEHOLDER_K_02".Select( x => ( byte )x ).ToArray() },
                    {3, "PLACEHOLDER_K_03".Select(x => ( byte )x ).ToArray()},
                    {4, "PLACEHOLDER_K_04".Select(x => ( byte )x ).ToArray()},
                    {5, "PLACEHOLDER_K_05".Select(x => ( byte )x ).ToArray()},
                    {6, "PLACEHOLDER_K_06".Select(x => ( byte )x ).ToArray()},
                    {7, "PLACEHOLDER_K_07".Select(x => ( byte )x ).ToArray()},
                    {8, "PLACEHOLDER_K_08".Select(x => ( byte )x ).ToArray()},
                    {9, "PLACEHOLDER_K_09".Select(x => ( byte )x ).ToArray()},
                    {10, "PLACEHOLDER_K_10".Select(x => ( byte )x ).ToArray()},
                    {11, "PLACEHOLDER_K_11".Select(x => ( byte )x ).ToArray()},
                    {12, "PLACEHOLDER_K_12".Select(x => ( byte )x ).ToArray()},
                    {13, "PLACEHOLDER_K_13".Select(x => ( byte )x ).ToArray()},
                    {14, "PLACEHOLDER_K_14".Select(x => ( byte )x ).ToArray()},
                    {15, "PLACEHOLDER_K_15".Select(x => ( byte )x ).ToArray()},
                    {16, "PLACEHOLDER_K_16".Select(x => ( byte )x ).ToArray()},
                };
    }

    /// <summary>
    /// Decodes with the other encoder and re-encodes under this version's key; the hash returned is
    /// the 0 set by EncodePassword.
    /// </summary>
    internal override ( string, int? ) Rotate( string encoded, int? keyHash, PasswordEncoder decoder )
    {
        var plain = decoder.DecodePassword( encoded, keyHash );
        var now = EncodePassword( plain, out var newHash );

        return ( now, newHash );
    }

    // A few transform helpers.
    private static uint[] Transform( byte[] data, byte[] key )
    {
        // Returns null instead of throwing on a wrong block or key size, and DecryptByteArray
        // turns that null into a CryptographicException.
        if ( data.Length != 8 )
        {
            return null;
        }

        if ( key.Length != 16 )
        {
            return null;
        }

        var v = new uint[2];
        v[0] = BitConverter.ToUInt32( data, 0 );
        v[1] = BitConverter.ToUInt32( data, 4 );

        return v;
    }

    private static byte[] DecryptByteArray( string algorithm, byte[] cipherText, byte[] key )
    {
        // Decrypt
        var v = Transform( cipherText, key );
        if ( v == null )
        {
            throw new CryptographicException();
        }

        var k = new uint[4];
        // Packs the 16 key bytes into four words, which the round functions index with two bits of
        // the running sum.
        Buffer.BlockCopy( key, 0, k, 0, key.Length );

        Decrypt( v, k );

        // Convert
        var result = new byte[v.Length * sizeof( uint )];
        Buffer.BlockCopy( v, 0, result, 0, result.Length );

        return result;
    }

    internal override string EncodePassword( string password )
    {
        return EncodePassword( password, out _ );
    }

    internal override string EncodePassword( string password, out int? keyHash )
    {
        // Reports key hash 0, not null, for every value, and CanDecodeWithKeyHash does not match
        // it.
        keyHash = default( byte );
        var key = _key;

        // Just apply standard PKCS7 padding. Inverse does not need the original random block data anyway..
        var paddingStyle = _padded ? PaddingMode.PKCS7 : PaddingMode.None;

        // A new AesManaged instance gets a fresh random IV, so encoding the same password twice
        // gives different output.
        using var aes = new AesManaged();
        aes.Key = key;
        aes.Padding = paddingStyle;
        var msEncrypt = new MemoryStream();
        var encryptor = aes.CreateEncryptor();
        var csEncrypt = new CryptoStream( msEncrypt, encryptor, CryptoStreamMode.Write );

        // Disposing the writer flushes it and closes the CryptoStream, which writes the final
        // block into msEncrypt. ToArray must run after this block, or the last block is missing.
        using ( var swEncrypt = new StreamWriter( csEncrypt ) )
        {
            //Write all data to the stream.
            swEncrypt.Write( password );
        }

        var encryptedBytes = msEncrypt.ToArray();

        // array with IV + data bytes
        var array = new byte[aes.IV.Length + encryptedBytes.Length];

        // array with IV
        aes.IV.CopyTo( array, 0 );
        // array with IV and data
        encryptedBytes.CopyTo( array, aes.IV.Length );

        // return Base64 version
        var crypted = Convert.ToBase64String( array );
        // Only '/' is swapped; '+' and '=' stay in the output.
        return crypted.Replace( '/', '_' );
    }

    internal override bool CanDecodeWithKeyHash( int? keyHash )
    {
        // undefined
        return false;
    }

    internal override string DecodePassword( string encoded, int? keyHash )
    {
        // Select key for encryption
        var key = _key;

        // Select padding
        byte paddingStyle = _padded ? ( byte )PaddingMode.PKCS7 : ( byte )PaddingMode.None;
        var plain = encoded.Replace( '_', '/' );

        var encryptedBytes = Convert.FromBase64String( plain );

        var ivLen = 128 / 8;
        // A value too short to hold the IV decodes to an empty string instead of throwing.
        if ( encryptedBytes.Length < ivLen )
        {
            // Since the IV is prepended, invalid length
            // is a crypto fail.
            return string.Empty;
        }

        int dataLen = encryptedBytes.Length - ivLen;

        // get IV
        var iv = new byte[ivLen];
        Array.Copy( encryptedBytes, 0, iv, 0, ivLen );

        // get encrypted data
        var cipherBytes = new byte[dataLen];
        Array.Copy( encryptedBytes, ivLen, cipherBytes, 0, dataLen );

        using var aes = new AesManaged();
        aes.Key = key;
        aes.Padding = ( PaddingMode )paddingStyle;
        aes.IV = iv;

        var msDecrypt = new MemoryStream( cipherBytes );
        var decryptor = aes.CreateDecryptor( aes.Key, aes.IV );
        var csDecrypt = new CryptoStream( msDecrypt, decryptor, CryptoStreamMode.Read );

        using var srDecrypt = new StreamReader( csDecrypt );
        // A padding mismatch or a wrong key usually throws CryptographicException here under
        // PKCS7, and gives garbled text under None.
        return srDecrypt.ReadToEnd();
    }

    // the body of the algorithm for 32 turn encodes.
    private static void Encrypt( uint[] v, uint[] k )
    {
        var v0 = v[0];
        var v1 = v[1];

        uint q = 0;
        for ( uint i = 0; i < _rounds; i++ ) {
            // Each round updates v0 with the key word picked by the low two bits of q, adds delta
            // to q with uint wraparound, and then updates v1 with the word picked by bits 11 and
            // 12 of q.
            v0 += ( ( ( v1 << 4 ) ^ ( v1 >> 5 ) ) + v1 ) ^ ( q + k[q & 3] );
            q += _delta;
            v1 += ( ( ( v0 << 4 ) ^ ( v0 >> 5 ) ) + v0 ) ^ ( q + k[( q >> 11 ) & 3] );
        }

        v[0] = v0;
        v[1] = v1;
    }

    // for 32 turn decodes.
    private static void Decrypt( uint[] v, uint[] k )
    {
        var v0 = v[0];
        var v1 = v[1];

        uint sum;
        uint q;

        // Starts from the sum reached after all rounds, delta × 32 wrapped to 32 bits, and undoes
        // the rounds in reverse: first v1, then delta is subtracted, then v0.
        sum = _delta * _rounds;

        for ( q = 0; q < _rounds; q++ ) {
            v1 -= ( ( ( v0 << 4 ) ^ ( v0 >> 5 ) ) + v0 ) ^ ( sum + k[( sum >> 11 ) & 3] );
            sum -= _delta;
            v0 -= ( ( ( v1 << 4 ) ^ ( v1 >> 5 ) ) + v1 ) ^ ( sum + k[sum & 3] );
        }

        v[0] = v0;
        v[1] = v1;
    }
}
