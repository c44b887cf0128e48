/*
 * Digest algorithms a credential can name; None (0) is the default.
 */
namespace Ralvorix.Service.Utilities.Credentials
{
    public enum AuthenticationDigests
    {
        None = 0,
        MD5 = 1,
        SHA1 = 2,
        SHA256 = 3,
        SHA384 = 4,
        SHA512 = 5
    }
}
