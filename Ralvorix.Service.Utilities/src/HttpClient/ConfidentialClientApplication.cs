/*
 * Acquires an app-only access token through MSAL's client-credentials flow.
 * RetrieveAuthenticationTokenAsync first checks that a secret or a certificate is present. It then
 * builds a confidential client application aimed at the environment's login authority for the
 * tenant and requests the environment's ".default" scope. All HTTP traffic goes through the
 * injected MSAL HTTP client factory.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Identity.Client;
using System.Threading.Tasks;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Utilities.HttpClient {
    public class ConfidentialClientApplication {
        private readonly IMsalHttpClientFactory _msalHttpClientFactory;
        private readonly LogSection _logSection;

        public ConfidentialClientApplication(IMsalHttpClientFactory msalHttpClientFactory) {
            _msalHttpClientFactory = msalHttpClientFactory;
            // Every log entry from this class goes to the MicrosoftGraphUtility section.
            _logSection = LogSection.MicrosoftGraphUtility;
        }

        /// <param name="clientSecret">Use either a Client Secret OR a Certificate</param>
        /// <param name="certificate">
        /// Use either a Client Secret OR a Certificate.
        /// </param>
        /// <exception cref="ArgumentNullException">If both a clientsecret and certificate are null,
        /// this exception will be thrown.</exception>
        public async Task<AuthenticationResult> RetrieveAuthenticationTokenAsync(Guid clientId, Guid tenantId, ExchangeEnvironmentName exchangeEnvironmentName, string clientSecret = "", X509Certificate2? certificate = null) {
            Logger.LogSection(_logSection, LogLevel.Debug,
                $"Creating AuthenticationToken with 'ConfidentialClientApplication'.", LoggingType.File);

            // The check runs before anything is built, so a missing credential fails fast without
            // creating an MSAL client.
            CheckAuthArgs(clientSecret, certificate);

            var app = CreateApplication(clientId, tenantId, exchangeEnvironmentName, clientSecret, certificate);

            // The scope is the environment's Graph URL with "/.default" appended, so a base URL X
            // becomes X/.default.
            string[] scope = [GenerateEnvironmentScopeUrl(exchangeEnvironmentName)];

            // ConfigureAwait(false) keeps the continuation from resuming on the caller's
            // synchronization context.
            return await app.AcquireTokenForClient(scope).ExecuteAsync().ConfigureAwait(false);
        }

        private void CheckAuthArgs(string? clientSecret, X509Certificate2? certificate) {
            // A whitespace-only secret counts as absent, the same as null or empty.
            if (string.IsNullOrWhiteSpace(clientSecret) && certificate == null) {
                var message = $"Unable to create an 'AuthenticationToken', because the Client Secret and the " +
                              $"Certificate are Empty or Null, please set either one.";

                Logger.LogSection(_logSection, LogLevel.Fatal, message, LoggingType.File);
                throw new ArgumentNullException(message);
            }
        }

        private IConfidentialClientApplication CreateApplication(Guid clientId, Guid tenantId,
            ExchangeEnvironmentName exchangeEnvironmentName, string? clientSecret, X509Certificate2? certificate) {
            var loginUrl = exchangeEnvironmentName.GetMsGraphLoginUrl();
            // The authority is the login URL, then the tenant GUID, then a trailing slash, so
            // login URL L and tenant t give "L/t/".
            var authUrl = $"{loginUrl}/{tenantId}/";

            // When both a secret and a certificate are supplied, the secret is used and the
            // certificate is ignored.
            if (!string.IsNullOrWhiteSpace(clientSecret)) {
                return ConfidentialClientApplicationBuilder.Create(clientId.ToString())
                    .WithAuthority(authUrl)
                    .WithClientSecret(clientSecret)
                    .WithHttpClientFactory(_msalHttpClientFactory)
                    .Build();
            }


            // This is reached only with a non-null certificate, because CheckAuthArgs has already
            // rejected the case where both are missing.
            return ConfidentialClientApplicationBuilder.Create(clientId.ToString())
                .WithAuthority(authUrl)
                .WithCertificate(certificate)
                .WithHttpClientFactory(_msalHttpClientFactory)
                .Build();
        }

        private static string GenerateEnvironmentScopeUrl(ExchangeEnvironmentName c) {
            return c.GetMsGraphUrl() + "/.default";
        }
    }
}
