/*
 * Produces LicenseInformation either through a database connection, with an optional trial status,
 * or from a license key string, with an optional flag for whether it should be digital.
 */
using System.Data;

namespace Ralvorix.Service.Utilities.License.LicenseFactories
{
    public interface ILicenseInformationSource
    {
        LicenseInformation GetLicenseInformation(IDbConnection connection, LicenseStatus? trialStatus = default(LicenseStatus?));

        LicenseInformation GetLicenseInformation(string licenseKey);

        LicenseInformation GetLicenseInformation(string licenseKey, bool shouldBeDigital);
    }
}
