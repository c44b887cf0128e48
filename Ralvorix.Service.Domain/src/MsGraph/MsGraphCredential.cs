/*
 * Groups a client id, a tenant id, a secret, a certificate or its thumbprint, and a Graph endpoint
 * setting into one credential record.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain.MsGraph;

public class MsGraphCredential
{
    public Guid ClientId { get; set; }

    public Guid TenantId { get; set; }

    public string ClientSecret { get; set; }

    public X509Certificate2 Certificate { get; set; }

    public string CertificateThumbprint { get; set; }

    public ExchangeEnvironmentName GraphEndpoint { get; set; }
}
