using System;
using System.Security;
using Ralvorix.Service.Utilities.Caching;

namespace Ralvorix.Service.Utilities.Credentials
{
    /// <summary>
    /// A credential is cached by an integer Id and must be disposed of because it holds
    /// SecureString values.
    /// </summary>
    [CLSCompliant(false)]
    public interface ICredential : IComparable<ICredential>, ICachedData<int>, IDisposable
    {
        string Username { get; }
        SecureString Password { get; }

        // SNMPv3 security subsystem
        SecureString Password2 { get; }

        // type of credential
        CredentialType Type { get; }

        // whether this is a global credential
        bool IsGlobal { get; }

         // a formatted string to display in GUI
        string DisplayName { get; }

        // For storing credential flags 
        Byte Flags { get; }

        // Authentication Digest
        AuthenticationDigests AuthenticationDigest { get; }

        // PrivacyProtocol for SNMPv3
        PrivacyProtocols PrivacyProtocol { get; }

        // The SSH key that's used for key based authentication for SSH connection
        SecureString SSHKey { get; }
        /// <summary>
        /// SshSubType and IsCredentialComplete are the only writable members; all the others are
        /// read-only.
        /// </summary>
        SshCredentialSubType SshSubType { get; set; }

        // Microsoft Cloud credentials properties
        Guid? AzureApplicationId { get; }
        /// <summary>
        /// Nullable: a null value means no application id was set.
        /// </summary>
        Guid? IntuneApplicationId { get; }
        string ApiURL { get; }
        SecureString JsonKey { get; }
        SecureString ApiKey { get; }
        string Context { get; }
        string CloudId { get; }
        SecureString CertificateThumbprint { get; }
        bool IsCredentialComplete { get; set; }
        string LapsServer { get; }
        string LapsGpo { get; }
        bool IsCreatedViaLaps { get; }
    }
}
