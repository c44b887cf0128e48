/*
 * Uppercase XML element names for certificate data, paired as a plural container and a singular
 * item. XML names are case-sensitive, so each string must match the markup exactly.
 */
namespace Ralvorix.Service.Domain.CertificateScanning
{
    public static class XmlNodeNamesForCertificateScanning
    {
        public const string WindowsCertificates = "WINDOWSCERTIFICATES";
        public const string WindowsCertificate = "WINDOWSCERTIFICATE";
        public const string KeyUsages = "KEYUSAGES";
        public const string KeyUsage = "KEYUSAGE";
        public const string EnhancedKeyUsages = "ENHANCEDKEYUSAGES";
        public const string EnhancedKeyUsage = "ENHANCEDKEYUSAGE";
        public const string Locations = "LOCATIONS";
        public const string Location = "LOCATION";
    }
}
