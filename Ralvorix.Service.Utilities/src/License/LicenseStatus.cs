/*
 * The states a license key can be in: valid, expired, unknown or blacklisted.
 */
namespace Ralvorix.Service.Utilities.License
{
    public enum LicenseStatus
    {
        ValidKey,
        ExpiredKey,
        UnknownKey,
        Blacklisted
    }
}
