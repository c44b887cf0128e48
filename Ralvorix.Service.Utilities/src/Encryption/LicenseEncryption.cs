using System;
using System.Security.Cryptography;
using System.Text;

namespace Ralvorix.Service.Utilities.Encryption;

public class LicenseEncryption
{
    private string publicKey;

    public LicenseEncryption()
    {
        Init();
    }

    private static readonly UTF8Encoding _encoder = new UTF8Encoding();

    /// <summary>
    /// Returns true if the given signed string has been signed with the private key corresponding with the public key
    /// in <see cref="publicKey"/>
    /// </summary>
    /// <param name="text">the text that has been signed</param>
    /// <param name="signed">base64string of the signature</param>
    public bool Validate( string text, string signed )
    {
        // hash the data
        using var sha256 = SHA256.Create();
        using var key = RSA.Create();

        var data = _encoder.GetBytes( text );
        var hash = sha256.ComputeHash( data );
        var sig = Convert.FromBase64String( signed );

        // verify the signature with the public key
        key.FromXmlString( publicKey );

        var def = new RSAPKCS1SignatureDeformatter( key );
        def.SetHashAlgorithm( "SHA256" ); //Hash algo must match with creator!

        return def.VerifySignature( hash, sig );
    }
    private void Init()
    {
        publicKey =
            "<RSAKeyValue><Modulus>uIz9bKxVOFSylBBpjTpX3Ef70t1f6U8x/DsaEsIi8vF/hzuQCgy0B6atKu9EXCkEX3Wq826OTZVCx7PSqHz6Bi+GJ9RuleXXpb4bPeFKx/ysQl33TBCVwGTE/ylTIuDLRRE77e/EDIoL2n+VjlauO86lei1CdCFg9+SXN8CSMLRYbMH39IQQA3Y3Zm276Pg8I7/9TpxqwB2e1fIX2YmHChqLkTaw6RPAl4KA/OnywwhMBOmYq9WmH45cKInCkMF+EydsV8eJnh4UkiISe2JJpbC2bQ2YZKboI0uUwGygzHhdnELXBfFahT00PtLW58gsYX1dH6BlSmFJbpTZi/O+b49Bp4ABMUXvvfu/KXsFTuKBrsJPa/rdOkEu4krVHL/S1Urpdp9TC/pcpduCGgv9YEXWZfc6IK7+4asqJlbF2uFKDCY2kOUD35+5NEysBYPdyCWoS+xe6f8h+byBLjpb4iyx4MTa5NskhCRJ+me0FgeXDsOpB/DLxEXGUZtVSeUkqzWK5gotKDx/lGT6b7Z3PKWJsJ811nD9zBGXO3GI2Le19amSNezoFKEDAodSqVAJTd0Jh95R3riwMa1twzf4nDrWj5lT0LzVbOmMTBbNJd3geASN6u4hOCYA02bS9kHhxq2ZAJfuzFjJtuIXNjOHbqIKNEMNOz2x2uG+++I+2n8=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
    }
}
