#nullable enable

using System.Net;

namespace Ralvorix.Service.Utilities.Credentials
{
    public static class CredentialUtils
    {
        public static NetworkCredential CreateNetworkCredential(
           string? username,
           string? password)
        {
            var domain = string.Empty;
            // A null password becomes an empty string, so the credential never holds a null
            // password.
            password ??= string.Empty;
            string usernameOnly;
            if (username?.Contains('\\') == true)
            {
                // Only the first backslash splits: "A\B\C" gives domain "A" and user name "B\C".
                var usernameSplit = username.Split(['\\'], 2);
                domain = usernameSplit[0];
                usernameOnly = usernameSplit[1];
            }
            else
            {
                usernameOnly = username ?? string.Empty;
            }

            return new NetworkCredential(usernameOnly, password, domain);
        }

        public static string? GetUsernameWithDomain(
          NetworkCredential? credential)
        {
            if (credential == null)
            {
                return null;
            }

            // An empty domain yields the bare user name, so a credential built from "bob" converts
            // back to "bob" with no leading backslash.
            return string.IsNullOrEmpty(credential.Domain) ?
                credential.UserName :
                credential.Domain + '\\' + credential.UserName;
        }
    }
}
