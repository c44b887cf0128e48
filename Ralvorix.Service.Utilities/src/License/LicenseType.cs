/*
 * Eleven license kinds; Unlicensed has the value zero, so it is the default of any field that is
 * never set.
 */
namespace Ralvorix.Service.Utilities.License
{
    public enum LicenseType
    {
        Unlicensed,
        Trial,
        Standard,
        Professional,
        Ultimate,
        AssetsLimited,
        Corporate,
        NetworkSupport,
        Enterprise,
        Consultant,
        Premium
    }
}
