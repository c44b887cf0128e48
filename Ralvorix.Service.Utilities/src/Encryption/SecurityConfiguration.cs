using System.Security.Cryptography;

namespace Ralvorix.Service.Utilities.Encryption;

/// <summary>
/// The algorithms DigitalSignature and RsaKey use: SHA-256 with PKCS#1 v1.5, as LicenseEncryption
/// verifies signatures and RsaEncryption pads.
/// </summary>
public static class SecurityConfiguration
{
    public static readonly HashAlgorithmName Oid = HashAlgorithmName.SHA256;

    public static readonly RSASignaturePadding Rsa = RSASignaturePadding.Pkcs1;

    public static readonly RSAEncryptionPadding RsaPadding = RSAEncryptionPadding.Pkcs1;
}
