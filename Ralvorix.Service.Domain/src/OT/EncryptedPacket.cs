/*
 * Holds the byte arrays of one encrypted payload: session key, data, initialization vector and
 * HMAC, plus a separate Signature.
 */
namespace Ralvorix.Service.Domain.OT;

public class EncryptedPacket
{
    /// <summary>
    /// Stores the given array references without copying them. Signature stays null until it is
    /// assigned separately.
    /// </summary>
    public EncryptedPacket(byte[] encryptedSessionKey, byte[] encryptedData, byte[] initializationVector, byte[] signatureHmac)
    {
        EncryptedSessionKey = encryptedSessionKey;
        EncryptedData = encryptedData;
        InitializationVector = initializationVector;
        SignatureHmac = signatureHmac;
    }

    public byte[] EncryptedSessionKey { get; set; }

    public byte[] EncryptedData { get; set; }

    public byte[] InitializationVector { get; set; }

    public byte[] SignatureHmac { get; set; }

    public byte[] Signature { get; set; }
}
