namespace Ralvorix.Service.Utilities.Credentials
{
    using System.Collections.Generic;

    using Ralvorix.Service.Utilities.Strings;

    /// <summary>
    /// class to contain extension methods
    /// </summary>
    public static class Extensions
    {
        #region Public Methods and Operators

        /// <summary>
        /// to retrieve the sudo password for ssh credentials
        /// </summary>
        /// <param name="cred">ssh credential</param>
        /// <param name="sshCredentials">all ssh credentials of device</param>
        /// <returns>the sudo password</returns>
        [System.CLSCompliant(false)]
        public static string GetSudo(this ICredential cred, List<ICredential> sshCredentials)
        {
            var pass = cred.Password.SecureStringToString();
            // Non-sudo credentials return their own password unchanged.
            if (cred.Type != CredentialType.Ssh || cred.SshSubType != SshCredentialSubType.Sudo)
            {
                return pass;
            }
            // A dedicated second password takes priority over borrowing from another credential.
            if (cred.Password2 != null)
            {
                pass = cred.Password2.SecureStringToString();
            }
            else if (sshCredentials.Count > 1)
            {
                ICredential maxCred = null;
                // Stops at the first non-null SSH credential in list order, which may be cred
                // itself.
                for (var j = 0; j < sshCredentials.Count && maxCred == null; j++)
                {
                    if (sshCredentials[j] != null && sshCredentials[j].Type == CredentialType.Ssh)
                    {
                        maxCred = sshCredentials[j];
                    }
                }

                if (maxCred != null)
                {
                    pass = maxCred.Password.SecureStringToString();
                }
            }

            return pass; // return the sudo password
        }

        #endregion
    }
}
