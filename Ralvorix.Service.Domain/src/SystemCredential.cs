using Ralvorix.Service.Utilities.Credentials;
using System;

namespace Ralvorix.Service.Domain
{
    /// <summary>
    /// Domain entity rebuild according to the HibernatingRhinos posh.
    /// </summary>
    public class SystemCredential : IEntity, IEquatable<SystemCredential>, ICloud
    {
        /// <summary>
        /// For custom querying.
        /// </summary>
        /// <param name="name">Name of the credential.</param>
        /// <param name="username">Username for this credential connection.</param>
        /// <param name="password">Actual password for the credential or password for the Rebex SSH key if an ssh key is present.</param>
        public SystemCredential(string name, string username, string password)
        {
            // This constructor sets only these three fields and skips the defaults that the
            // parameterless constructor applies, so Credtype stays 0 here.
            Name = name;
            Username = username;
            Password = password;
        }

        /// <summary>
        /// For nHibernate mapping that does all the lazy loading.
        /// </summary>
        public SystemCredential()
        {
            // A credential made through the parameterless constructor starts with type 1, not
            // blank, no flags set, and KeyHashValid false.
            Credtype = 1;
            Blank = false;
            Flags = 0;
            IsGlobalKey = false;
            KeyHashValid = false;
        }

        #region Properties
        /// <summary>
        /// Gets or sets the Id.
        /// </summary>
        /// <value>The Id.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the name that describes this credential.
        /// </summary>
        /// <value>The Name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Username. For ssh keys: If the ssh key comes from a file, this contains the full path to the file.
        /// </summary>
        /// <value>The Username.</value>
        public string Username { get; set; }

        /// <summary>
        /// Gets or sets the encrypted password.
        /// </summary>
        /// <value>The Password.</value>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the credential type. 
        /// If the credtype indicates SSH, the blank, flags and password4 fields are special.
        /// If credtype indicates SNMPv3, blank contains true if the authentication mode is noAuthentication, false if it is not.
        /// If the credtype is WindowsAzureAD(11), AmazonAWS(12), CompuwareCloudPromon(14), or AzureSubscription(15), then the username field has the following structure: id_name and password field holds the client secret.
        /// For Azure Subscription credentials the username should be the GUID of the subscription.
        /// For Mist or Meraki, id_name is the organizationid and the password field holds the API key.
        /// For Apple and AmazonAWS Credentials the UserName will be the keyID and the 
        /// Password will be the KeyValue.
        /// </summary>
        /// <value>The Credtype.</value>
        public int Credtype { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SystemCredential"/> is blank.
        /// </summary>
        /// <value><c>true</c> if blank; otherwise, <c>false</c>.</value>
        public bool Blank { get; set; }

        /// <summary>
        /// Gets or sets the Flags.
        /// This field has various bits set for authentication modes.
        /// Bit 0(1) : if this bit is set, the encrypted private passphrase as stored in field password3 is valid.
        /// Bit 1(2) : if this bit is set, the encrypted authentication passphrase as stored in field password2 is valid.
        /// Bit 2(4) : if this bit is set, AES should be used as the privacy protocol.
        /// Bit 3(8) : Only used for ssh keys. If set, an empty username should be ignored (RunAs only).
        /// Bit 4(16): if this bit is set, changePassword should be used when this credential is used to manage printer SNMP asset.
        /// Bit 5(32): Only used for ssh keys. If set, the SSH connection should not be closed by runniing thread automatically (RunAs only).
        /// Bit 6(64): If set, anonymous ftp connections should be made.
        /// </summary>
        /// <value>The Flags.</value>
        public byte Flags { get; set; }

        /// <summary>
        /// Gets or sets the Password2.
        /// </summary>
        /// <value>The Password2.</value>
        public string Password2 { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is the global key.
        /// </summary>
        /// <value><c>true</c> if this instance is the global key; otherwise, <c>false</c>.</value>
        public bool IsGlobalKey { get; set; }

        /// <summary>
        /// Gets or sets the SSH key.
        /// </summary>
        /// <value>The SSH key.</value>
        public string SshKey { get; set; }

        /// <summary>
        /// Gets or sets the hash of the SshKey.
        /// </summary>
        /// <value>The keyhash.</value>
        public int? KeyHash { get; set; }

        /// <summary>
        /// Gets or sets the azure application id. 
        /// </summary>
        /// <value>The azure application id.</value>
        public Guid? AzureApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the intune application id
        /// </summary>
        /// <value>The intune application id.</value>
        public Guid? IntuneApplicationId { get; set; }

        /// <summary>
        /// Gets or sets the jsonKey.
        /// </summary>
        /// <value>The jsonKey.</value>
        public string JsonKey { get; set; }

        /// <summary>
        /// Gets or sets the ApiURL.
        /// </summary>
        /// <value>The ApiURL.</value>
        public string ApiURL { get; set; }

        /// <summary>
        /// Gets or sets the apikey.
        /// </summary>
        /// <value>The ApiKey.</value>
        public string ApiKey { get; set; }

        /// <summary>
        /// Gets or sets the sccmServer.
        /// </summary>
        /// <value>The SccmServer.</value>
        public string SccmServer { get; set; }

        /// <summary>
        /// Gets or sets the Context.
        /// </summary>
        /// <value>The Context.</value>
        public string Context { get; set; }

        /// <summary>
        /// Stores the CloudId of Cloud rows which originated elsewhere and were replicated to this database.
        /// </summary>
        /// <value>The CloudId.</value>
        public string CloudId { get; set; }

        /// <summary>
        /// Defaults to false. The name suggests it marks whether KeyHash matches the current
        /// SshKey.
        /// </summary>
        public bool KeyHashValid { get; set; }

        /// <summary>
        /// Gets or sets the certificate thumb print.
        /// </summary>
        /// <value>The certificate thumb print.</value>
        public string CertificateThumbprint { get; set; }

        /// <summary>
        /// Gets or sets the ssh credential subtype.
        /// </summary>
        /// <value>The ssh credential subtype.</value>
        public SshCredentialSubType? SshSubType { get; set; }

        /// <summary>
        /// This is the last time when the credential was changed via the web app and not via replication
        /// </summary>
        public DateTime? LastChanged { get; set; }
        /// <summary>
        /// Plain ints stored with the credential and left at 0 by both constructors.
        /// </summary>
        public int PrivacyProtocol { get; set; }
        public int AuthenticationDigest { get; set; }

        /// <summary>
        /// True for a Windows credential (Credtype Windows).
        /// </summary>
        public bool IsWindowsCredential => Credtype == (int)CredentialType.Windows;
        /// <summary>
        /// Whether a scan with this credential runs elevated, and the password it elevates with.
        /// </summary>
        public bool ElevatePrivileges { get; set; }
        public string AdminPassword { get; set; }
        #endregion Properties

        /// <summary>
        /// Identity equality uses only Id, Name, Username and Credtype, with names compared
        /// case-insensitively. Secrets and keys are ignored here, so two credentials can be equal
        /// while holding different passwords.
        /// </summary>
        public bool Equals(SystemCredential other)
        {
            // ReSharper disable once ArrangeStaticMemberQualifier
            if (object.Equals(other, null))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return this.Id == other.Id &&
                   string.Equals(this.Name, other.Name, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(this.Username, other.Username, StringComparison.OrdinalIgnoreCase) &&
                   this.Credtype == other.Credtype;
        }

        /// <summary>
        /// Compares every stored field except CertificateThumbprint, SshSubType, LastChanged,
        /// PrivacyProtocol and AuthenticationDigest. Strings, including passwords and keys, are
        /// compared case-insensitively.
        /// </summary>
        public bool EqualsFullObject(SystemCredential other)
        {
            // ReSharper disable once ArrangeStaticMemberQualifier
            if (object.Equals(other, null))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            return this.Id == other.Id &&
                   string.Equals(this.Name, other.Name, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(this.Username, other.Username, StringComparison.OrdinalIgnoreCase) &&
                   this.Credtype == other.Credtype &&
                   string.Equals(this.Password, other.Password, StringComparison.OrdinalIgnoreCase) &&
                   this.Blank == other.Blank &&
                   this.Flags == other.Flags &&
                   string.Equals(this.Password2, other.Password2, StringComparison.OrdinalIgnoreCase) &&
                   this.IsGlobalKey == other.IsGlobalKey &&
                   string.Equals(this.SshKey, other.SshKey, StringComparison.OrdinalIgnoreCase) &&
                   this.KeyHash == other.KeyHash &&
                   this.AzureApplicationId == other.AzureApplicationId &&
                   this.IntuneApplicationId == other.IntuneApplicationId &&
                   string.Equals(this.JsonKey, other.JsonKey, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(this.ApiURL, other.ApiURL, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(this.ApiKey, other.ApiKey, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(this.SccmServer, other.SccmServer, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(this.Context, other.Context, StringComparison.OrdinalIgnoreCase) &&
                   string.Equals(this.CloudId, other.CloudId, StringComparison.OrdinalIgnoreCase) &&
                   this.KeyHashValid == other.KeyHashValid;
        }

        /// <summary>
        /// Anything that is not a SystemCredential is unequal. Otherwise this defers to the
        /// identity comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            // ReSharper disable once ArrangeStaticMemberQualifier
            if (Object.Equals(obj, null))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            var systemCredential = obj as SystemCredential;

            return !Object.Equals(systemCredential, null) && this.Equals(systemCredential);
        }

        public override int GetHashCode()
        {
            // Folds the same four fields that Equals(SystemCredential) uses, with 397 as the
            // multiplier and case-insensitive string hashes so it agrees with the case-insensitive
            // compare.
            return (((this.Id*397)^(this.Name != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(this.Name) : 0))*397
                    ^(this.Username != null ? StringComparer.OrdinalIgnoreCase.GetHashCode(this.Username) : 0))*397 ^ this.Credtype;
        }

        // ReSharper disable once ArrangeAccessorOwnerBody
        public static bool operator ==(SystemCredential left, SystemCredential right)
        {
            // Routes through Object.Equals, which handles null on either side before calling the
            // overridden Equals.
            return Object.Equals(left, right);
        }

        // ReSharper disable once ArrangeAccessorOwnerBody
        public static bool operator !=(SystemCredential left, SystemCredential right)
        {
            return !Object.Equals(left, right);
        }
    }
}
