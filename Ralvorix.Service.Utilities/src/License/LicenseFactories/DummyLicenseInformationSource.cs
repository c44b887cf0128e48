/*
 * Implements the licence information source by returning one preset LicenseInformation for the
 * connection-based lookup, while both key-based lookups throw.
 */
using System.Data;

namespace Ralvorix.Service.Utilities.License.LicenseFactories
{
    public class DummyLicenseInformationSource : ILicenseInformationSource
    {
        private readonly LicenseInformation _licenseInformation;

        public DummyLicenseInformationSource(LicenseInformation result)
        {
            _licenseInformation = result;
        }

        /// <summary>
        /// Neither the connection nor trialStatus is read, so every call returns the same instance,
        /// including null if null was supplied.
        /// </summary>
        public LicenseInformation GetLicenseInformation(IDbConnection connection, LicenseStatus? trialStatus = default(LicenseStatus?))
        {
            return _licenseInformation;
        }

        /// <summary>
        /// Key-based lookups are not supported here and always throw NotSupportedException.
        /// </summary>
        LicenseInformation ILicenseInformationSource.GetLicenseInformation(string licenseKey)
        {
            throw new System.NotSupportedException();
        }

        LicenseInformation ILicenseInformationSource.GetLicenseInformation(string licenseKey, bool shouldBeDigital)
        {
            throw new System.NotSupportedException();
        }
    }
}
