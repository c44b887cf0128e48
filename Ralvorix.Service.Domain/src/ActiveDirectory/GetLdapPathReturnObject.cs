/*
 * Bundles an LDAP path with the DNS domain, connection DNS name, credential user name, password
 * and credential display name into a single object.
 */
using Ralvorix.Service.Utilities;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class GetLdapPathReturnObject
    {
        private string _path;
        private string _dnsDomain;
        private string _connectionDns;
        private string _username;
        private string _password;
        private string _credentialDisplayName;

        /// <summary>
        /// Each property reads and writes its private field without checks, so null or empty values
        /// pass through unchanged.
        /// </summary>
        public string Path { get => _path; set => _path = value; }
        public string DnsDomain { get => _dnsDomain; set => _dnsDomain = value; }
        public string ConnectionDns { get => _connectionDns; set => _connectionDns = value; }
        public string Username { get => _username; set => _username = value; }
        public string Password { get => _password; set => _password = value; }
        public string CredentialDisplayName { get => _credentialDisplayName; set => _credentialDisplayName = value; }
    }
}
