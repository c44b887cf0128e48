namespace Ralvorix.PowerShell
{
    using System;
    using System.Security;
    using Ralvorix.Service.Utilities.Credentials;
    using Ralvorix.Service.Utilities.Unopinionated;

    /// <summary>
    /// A user name and password to open a remote PowerShell session with. Disposing clears the password.
    /// </summary>
    public sealed class SecureCredentials : IDisposable
    {
        /// <summary>
        /// The built-in administrator account, which remote UAC token filtering leaves elevated.
        /// </summary>
        private const string UacUserName = "Administrator";

        public SecureCredentials(string userName, string password)
            : this(userName, CommonFunctions.CreateSecureString(password))
        {
        }

        public SecureCredentials(SecureString userName, SecureString password)
            : this(CommonFunctions.DecryptSecureString(userName), password)
        {
        }

        public SecureCredentials(string userName, SecureString password)
        {
            this.PlainUserName = userName;
            this.Password = password;
        }

        public SecureCredentials(string userName, string password, bool isWindowsCredential, CredentialType credentialType)
            : this(userName, password)
        {
            this.IsWindowsCredential = isWindowsCredential;
            this.CredentialType = credentialType;
        }

        public string PlainUserName { get; }

        public SecureString Password { get; }

        public bool IsWindowsCredential { get; }

        public CredentialType CredentialType { get; }

        /// <summary>
        /// Windows for a Windows credential; other kinds are not typed here. Elevation does not change
        /// the type.
        /// </summary>
        public static CredentialType GetCredentialType(bool isWindowsCredential, bool elevatePrivileges)
        {
            return isWindowsCredential ? CredentialType.Windows : CredentialType.None;
        }

        /// <summary>
        /// Credentials of the built-in administrator account, tried after a non-Windows credential.
        /// </summary>
        public static SecureCredentials CreateUac(string adminPassword, bool elevatePrivileges)
        {
            return new SecureCredentials(UacUserName, adminPassword, true, GetCredentialType(true, elevatePrivileges));
        }

        public void Dispose()
        {
            this.Password?.Dispose();
        }
    }
}
