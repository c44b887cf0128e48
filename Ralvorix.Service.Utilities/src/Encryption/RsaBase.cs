/*
 * Owns one RSA instance for subclasses, created with a fresh key or from XML or parameters, and
 * exports and imports public keys as DER-encoded PKCS#1 RSAPublicKey bytes.
 */
using System.Formats.Asn1;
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
        // Replaces the key just generated at keyStrength with the key in the XML.
        Rsa.FromXmlString( keyXml );
    }

    protected RsaBase( RSAParameters parameters )
    {
        Rsa = RSA.Create( parameters );
    }

    public byte[] ExportPublicKey()
    {
        // PKCS#1 RSAPublicKey (SEQUENCE { modulus, publicExponent }); .NET Framework's RSA has
        // no ExportRSAPublicKey.
        var parameters = Rsa.ExportParameters( false );
        var writer = new AsnWriter( AsnEncodingRules.DER );
        using ( writer.PushSequence() )
        {
            // WriteIntegerUnsigned prepends 0x00 when the top bit is set, so a modulus starting
            // with 0xB8 is written as 00 B8 ... and stays a positive integer.
            writer.WriteIntegerUnsigned( parameters.Modulus );
            writer.WriteIntegerUnsigned( parameters.Exponent );
        }

        return writer.Encode();
    }

    public virtual void ImportPublicKey( byte[] publicKey )
    {
        var sequence = new AsnReader( publicKey, AsnEncodingRules.DER ).ReadSequence();
        Rsa.ImportParameters( new RSAParameters
        {
            Modulus = sequence.ReadIntegerBytes().ToArray().SkipWhile( b => b == 0 ).ToArray(),
            Exponent = sequence.ReadIntegerBytes().ToArray().SkipWhile( b => b == 0 ).ToArray()
        } );
    }

    public string ToXmlString( bool includePrivateParameters )
    {
        return Rsa.ToXmlString( includePrivateParameters );
    }
}
