/*
 * Exception that carries, alongside its message, the CredentialCheckResult that caused the
 * failure.
 */
using System;

namespace Ralvorix.Service.Utilities.HttpClient;

public class CredentialCheckException(string message, CredentialCheckResult credentialCheckResult) : Exception(message) {
    public CredentialCheckResult CredentialCheckResult { get; } = credentialCheckResult;
}
