/*
 * Key usages numbered 0 to 8 in order; not a flags enum, so each value names a single usage.
 */
namespace Ralvorix.Service.Domain.CertificateScanning
{
    public enum KeyUsageType
    {
        DigitalSignature = 0,
        NonRepudiation,
        KeyEncipherment,
        DataEncipherment,
        KeyAgreement,
        KeyCertSign,
        CrlSign,
        EncipherOnly,
        DecipherOnly
    }
}
