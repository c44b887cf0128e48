/*
 * Encryption choices a credential's PrivacyProtocol can hold; 0 means none.
 */
namespace Ralvorix.Service.Utilities.Credentials
{
    public enum PrivacyProtocols
    {
        None = 0,
        DES = 1,
        AES128 = 2,
        AES192 = 3,
        AES256 = 4,
        TripleDES = 5
    }
}
