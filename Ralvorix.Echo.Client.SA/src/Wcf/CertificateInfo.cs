using System.Security.Cryptography.X509Certificates;

namespace Ralvorix.Echo.Client.SA.Wcf
{
    /// <summary>
    /// The parts of a server certificate that the validation callback checks and logs.
    /// </summary>
    public class CertificateInfo
    {
        public CertificateInfo(X509Certificate certificate)
        {
            Subject = certificate.Subject;
            Issuer = certificate.Issuer;
            SerialNumber = certificate.GetSerialNumberString();
        }

        public string Subject { get; }

        public string Issuer { get; }

        public string SerialNumber { get; }

        public override string ToString()
        {
            return $"Subject: {Subject}, Issuer: {Issuer}, SerialNumber: {SerialNumber}";
        }
    }
}
