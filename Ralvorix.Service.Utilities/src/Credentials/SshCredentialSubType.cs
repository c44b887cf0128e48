/*
 * Unknown (0) is the unset default; Ssh and SshCertificate are the two real subtypes.
 */
namespace Ralvorix.Service.Utilities.Credentials
{
    public enum SshCredentialSubType
    {
        Unknown = 0,
        Ssh = 1,
        SshCertificate = 2
    }
}
