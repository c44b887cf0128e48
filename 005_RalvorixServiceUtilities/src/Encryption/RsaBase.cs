using System.Security.Cryptography;

namespace Ralvorix.Service.Utilities.Encryption;

public abstract class RsaBase
{
    protected readonly RSA Rsa;

    protected RsaBase()
    {
        Rsa = RSA.Create();
    }

    protected RsaBase( int keyStrength )
    {
        Rsa = RSA.Create( keyStrength );
    }

    protected RsaBase( int keyStrength, string keyXml )
    {
        Rsa = RSA.Create( keyStrength );
        Rsa.FromXmlString( keyXml );
    }

    protected RsaBase( RSAParameters parameters )
    {
        Rsa = RSA.Create( parameters );
    }

    public byte[] ExportPublicKey()
    {
        return Rsa.ExportRSAPublicKey();
    }

    public virtual void ImportPublicKey( byte[] publicKey )
    {
        Rsa.ImportRSAPublicKey( publicKey, out var _ );
    }

    public string ToXmlString( bool includePrivateParameters )
    {
        return Rsa.ToXmlString( includePrivateParameters );
    }
}
