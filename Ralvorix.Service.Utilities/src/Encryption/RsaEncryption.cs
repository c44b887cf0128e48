/*
 * Wraps an RSACryptoServiceProvider for PKCS#1 v1.5 encryption (fOAEP false), with string
 * overloads that encode the text as UTF-16 and the ciphertext as Base64. The key comes from XML or
 * is generated at the given size. Dispose releases the provider once, and later calls do nothing.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Ralvorix.Service.Utilities.Encryption;

public class RsaEncryption : IDisposable
{
    private static readonly Encoding _encoding = Encoding.Unicode;

    private bool _disposed;

    private readonly RSACryptoServiceProvider _rsACryptoServiceProvider;
    public RsaEncryption( string rsKeyXml )
    {
        // The 2048-bit key generated here is replaced by the XML key, whose own size then applies.
        _rsACryptoServiceProvider = new RSACryptoServiceProvider( 2048 );
        _rsACryptoServiceProvider.FromXmlString( rsKeyXml );
    }

    public RsaEncryption( int keyStrength )
    {
        _rsACryptoServiceProvider = new RSACryptoServiceProvider( keyStrength );
    }

    public string Decrypt( string input )
    {
        // The input must be Base64 ciphertext from the string Encrypt; the decrypted bytes are
        // read as UTF-16.
        return _encoding.GetString( Decrypt( Convert.FromBase64String( input ) ) );
    }

    public byte[] Decrypt( byte[] input )
    {
        return _rsACryptoServiceProvider.Decrypt( input, false );
    }

    public string Encrypt( string input )
    {
        return Convert.ToBase64String( Encrypt( _encoding.GetBytes( input ) ) );
    }

    public byte[] Encrypt( byte[] input )
    {
        return _rsACryptoServiceProvider.Encrypt( input, false );
    }

    public void Dispose()
    {
        Dispose( true );
        GC.SuppressFinalize( this );
    }

    protected virtual void Dispose( bool disposing )
    {
        if ( _disposed )
        {
            return;
        }

        if ( disposing )
        {
            _rsACryptoServiceProvider?.Dispose();
        }

        _disposed = true;
    }
}
