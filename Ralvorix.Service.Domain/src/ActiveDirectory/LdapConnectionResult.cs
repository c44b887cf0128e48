using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    /// <summary>
    /// Represents the result of an LDAPS connection test.
    /// </summary>
    public class LdapConnectionResult
    {
        /// <summary>
        /// Gets or sets a value indicating whether the connection was tested.
        /// </summary>
        public bool IsTested { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the connection was successful.
        /// </summary>
        public bool IsSuccess { get; set; }

        /// <summary>
        /// Gets or sets the error message if the connection failed.
        /// </summary>
        public string Error { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the error code if the connection failed.
        /// </summary>
        public string ErrorCode { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the status of the LDAPS connection.
        /// </summary>
        public LdapConfigurationStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the SSL/TLS certificate information.
        /// </summary>
        public LdapsCertificateInfo? CertificateInfo { get; set; }

        /// <summary>
        /// Gets or sets the SSL/TLS connection information.
        /// </summary>
        public LdapsSslInfo? SslInfo { get; set; }
    }

    /// <summary>
    /// Represents SSL/TLS certificate information for LDAPS connections.
    /// </summary>
    public class LdapsCertificateInfo
    {
        /// <summary>
        /// Gets or sets the certificate's friendly name.
        /// </summary>
        public string? FriendlyName { get; set; }

        /// <summary>
        /// Gets or sets the certificate issuer information.
        /// </summary>
        public string? Issuer { get; set; }

        /// <summary>
        /// Gets or sets the certificate subject information.
        /// </summary>
        public string? Subject { get; set; }

        /// <summary>
        /// Gets or sets the certificate's valid from date.
        /// </summary>
        public DateTime NotBefore { get; set; }

        /// <summary>
        /// Gets or sets the certificate's valid to date.
        /// </summary>
        public DateTime NotAfter { get; set; }

        /// <summary>
        /// Gets or sets whether the certificate has a private key.
        /// </summary>
        public bool HasPrivateKey { get; set; }

        /// <summary>
        /// Gets or sets the signature algorithm used for the certificate.
        /// </summary>
        public string? SignatureAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets the certificate's serial number.
        /// </summary>
        public string? SerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the certificate's thumbprint (hash).
        /// </summary>
        public string? Thumbprint { get; set; }

        /// <summary>
        /// Gets or sets whether the certificate is verified by the system trust store.
        /// </summary>
        public bool IsVerified { get; set; }
    }

    /// <summary>
    /// Represents SSL/TLS connection information for LDAPS.
    /// </summary>
    public class LdapsSslInfo
    {
        /// <summary>
        /// Gets or sets the SSL/TLS algorithm identifier.
        /// </summary>
        public string? AlgorithmIdentifier { get; set; }

        /// <summary>
        /// Gets or sets the cipher strength (e.g., "128", "256").
        /// </summary>
        public string? CipherStrength { get; set; }

        /// <summary>
        /// Gets or sets the exchange strength.
        /// </summary>
        public string? ExchangeStrength { get; set; }

        /// <summary>
        /// Gets or sets the key exchange algorithm.
        /// </summary>
        public string? KeyExchangeAlgorithm { get; set; }

        /// <summary>
        /// Gets or sets the SSL/TLS protocol version (e.g., "TLS 1.2", "TLS 1.3").
        /// </summary>
        public string? Protocol { get; set; }

        /// <summary>
        /// Gets or sets the hash value.
        /// </summary>
        public string? Hash { get; set; }

        /// <summary>
        /// Gets or sets the hash strength.
        /// </summary>
        public string? HashStrength { get; set; }
    }
}
