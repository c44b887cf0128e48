/*
 * Encrypts and decrypts with the RSA key from RsaBase using SecurityConfiguration.RsaPadding, and
 * the parameterless constructor gives a new key. The string overload encrypts UTF-16 bytes, so
 * bytes returned by Decrypt must be read back as UTF-16.
 */
using System.Security.Cryptography;

namespace Ralvorix.Service.Utilities.Encryption;

public class RsaKey : RsaBase
{
    public RsaKey() { }

    public byte[] Encrypt( string dataToEncrypt )
    {
        return Rsa.Encrypt( System.Text.Encoding.Unicode.GetBytes( dataToEncrypt ), SecurityConfiguration.RsaPadding );
    }

    public byte[] Encrypt( byte[] dataToEncrypt )
    {
        return Rsa.Encrypt( dataToEncrypt, SecurityConfiguration.RsaPadding );
    }

    public byte[] Decrypt( byte[] dataToDecrypt )
    {
        return Rsa.Decrypt( dataToDecrypt, SecurityConfiguration.RsaPadding );
    }
}
