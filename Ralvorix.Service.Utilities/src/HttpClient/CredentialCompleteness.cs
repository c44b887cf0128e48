using System;
using Ralvorix.Service.Utilities.Credentials;

namespace Ralvorix.Service.Utilities.HttpClient;

/// <summary>
/// Names the first required field a credential is missing, or returns null when it is complete.
/// A required account GUID left at its default (Guid.Empty) counts as missing, since a default
/// GUID is never a real value.
/// </summary>
[CLSCompliant(false)]
public static class CredentialCompleteness
{
    /// <summary>
    /// Missing fields for an SCCM credential, username and password are required.
    /// </summary>
    public static string? DescribeMissingSccmData(ICredential? credential)
    {
        if (credential is null)
        {
            return "credential is null";
        }

        if (IsMissing(credential.Username))
        {
            return "username";
        }

        if (IsMissing(credential.Password))
        {
            return "password";
        }

        return IsMissing(credential);
    }

    /// <summary>
    /// Missing fields for an Azure credential, username, application id
    /// and password are required together.
    /// </summary>
    public static string? DescribeMissingAzureData(ICredential? credential)
    {
        if (credential is null)
        {
            return "credential is null";
        }

        if (IsMissing(credential.Username))
        {
            return "client application id";
        }

        if (IsMissing(credential.AzureApplicationId))
        {
            return "tenant id";
        }

        if (IsMissing(credential.Password))
        {
            return "client secret";
        }

        return IsMissing(credential);
    }

    /// <summary>
    /// Missing fields for an Intune credential, username, application id
    /// and password are required together.
    /// </summary>
    public static string? DescribeMissingIntuneData(ICredential? credential)
    {
        if (credential is null)
        {
            return "credential is null";
        }

        if (IsMissing(credential.Username))
        {
            return "client application id";
        }

        if (IsMissing(credential.IntuneApplicationId))
        {
            return "tenant id";
        }

        if (IsMissing(credential.Password))
        {
            return "client secret";
        }

        return IsMissing(credential);
    }

    /// <summary>
    /// Missing fields for a Chrome OS credential, username and the
    /// service account key json are required together.
    /// </summary>
    public static string? DescribeMissingChromeOsData(ICredential? credential)
    {
        if (credential is null)
        {
            return "credential is null";
        }

        if (IsMissing(credential.Username))
        {
            return "username";
        }

        if (IsMissing(credential.JsonKey))
        {
            return "serviceaccountjsonkey";
        }

        return IsMissing(credential);
    }

    /// <summary>
    /// Missing fields for a Workspace ONE UEM credential, username,
    /// password, api url and api key are required together.
    /// </summary>
    public static string? DescribeMissingWorkspaceOneData(ICredential? credential)
    {
        if (credential is null)
        {
            return "credential is null";
        }

        if (IsMissing(credential.Username))
        {
            return "username";
        }

        if (IsMissing(credential.Password))
        {
            return "password";
        }

        if (IsMissing(credential.ApiURL))
        {
            return "apiurl";
        }

        if (IsMissing(credential.ApiKey))
        {
            return "apikey";
        }

        return IsMissing(credential);
    }

    public static string? DescribeMissingAwsData(ICredential? credential)
    {
        if (credential is null)
        {
            return "credential is null";
        }

        if (IsMissing(credential.Username))
        {
            return "access key";
        }

        if (IsMissing(credential.Password))
        {
            return "secret key";
        }

        return IsMissing(credential);
    }

    private static string? IsMissing(ICredential credential)
    {
        return credential.IsCredentialComplete ? null : "credential flags";
    }

    private static bool IsMissing(string? value)
    {
        return string.IsNullOrWhiteSpace(value);
    }

    private static bool IsMissing(System.Security.SecureString? value)
    {
        return value is null || value.Length == 0;
    }

    private static bool IsMissing(Guid? value)
    {
        // A default GUID is never a valid account id, even when HasValue is true.
        return !value.HasValue || value.Value == Guid.Empty;
    }

}
