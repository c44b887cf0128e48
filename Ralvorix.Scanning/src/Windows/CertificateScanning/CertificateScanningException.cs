/*
 * Exception for certificate store failures. It can be created only through
 * OpenCertificateStoreFailed, because both message constructors are private, and the protected
 * constructor restores it during serialization.
 */
using System;
using System.Security.Cryptography;
using System.Runtime.Serialization;

namespace Ralvorix.Scanning.Windows.CertificateScanning
{
    [Serializable()]
    public class CertificateScanningException : Exception
    {
        private CertificateScanningException(string message)
            : base(message)
        {
        }

        private CertificateScanningException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected CertificateScanningException(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        public static CertificateScanningException OpenCertificateStoreFailed(string message, CryptographicException innerException)
        {
            // Prefixes the caller's text, so the final message begins "Could not open certificate
            // store: ".
            return new CertificateScanningException("Could not open certificate store: " + message, innerException);
        }
    }
}
