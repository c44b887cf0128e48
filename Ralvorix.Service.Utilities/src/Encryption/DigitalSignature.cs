/*
 * Signs raw data and checks signatures against a precomputed hash, using the key held by RsaBase
 * and the hash algorithm and padding from SecurityConfiguration. VerifySignature therefore needs a
 * hash made with that same algorithm, not the data itself.
 */
using System.Security.Cryptography;

namespace Ralvorix.Service.Utilities.Encryption;

public class DigitalSignature : RsaBase
{
    public DigitalSignature()
    {
    }

    public byte[] SignData( byte[] dataToSign )
    {
        return Rsa.SignData( dataToSign, SecurityConfiguration.Oid, SecurityConfiguration.Rsa );
    }

    public bool VerifySignature( byte[] signature, byte[] hashOfDataToSign )
    {
        return Rsa.VerifyHash( hashOfDataToSign, signature, SecurityConfiguration.Oid, SecurityConfiguration.Rsa );
    }
}
