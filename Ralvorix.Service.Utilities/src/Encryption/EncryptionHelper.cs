/*
 * Hashes bytes with SHA-512 or SHA-256 and returns the digest as lowercase hex, two characters per
 * byte: 0x0A becomes "0a", so the results are 128 and 64 characters long.
 */
using System.Security.Cryptography;
using System.Text;

namespace Ralvorix.Service.Utilities.Encryption;

public static class EncryptionHelper
{
    public static string ComputeSha512Hash( byte[] rawData )
    {
        var hash = SHA512.HashData( rawData );
        var stringBuilder = new StringBuilder();

        foreach ( var b in hash )
        {
            stringBuilder.Append( b.ToString( "x2" ) );
        }

        return stringBuilder.ToString();
    }

    public static string ComputeSha256Hash( string algorithmName, byte[] rawData )
    {
        var hash = SHA256.HashData( rawData );
        var stringBuilder = new StringBuilder();

        foreach ( var b in hash )
        {
            stringBuilder.Append( b.ToString( "x2" ) );

        }
        return stringBuilder.ToString();
    }
}
