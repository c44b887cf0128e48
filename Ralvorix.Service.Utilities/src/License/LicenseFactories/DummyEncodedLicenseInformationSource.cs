/*
 * Implements the encoded licence source by returning the object given to the constructor for any
 * connection, including null; it cannot write licences.
 */
using System.Data;

namespace Ralvorix.Service.Utilities.License.LicenseFactories
{
    public class DummyEncodedLicenseInformationSource : IEncodedLicenseInformationSource
    {
        private readonly EncodedLicenseInformation _encodedLicenseInformation;

        public DummyEncodedLicenseInformationSource(EncodedLicenseInformation result)
        {
            _encodedLicenseInformation = result;
        }

        EncodedLicenseInformation IEncodedLicenseInformationSource.GetInformation(IDbConnection connection)
        {
            return _encodedLicenseInformation;
        }

        void IEncodedLicenseInformationSource.UpdateLicense(string licenseKey, IDbConnection connection)
        {
            // Updating is not supported, so every call throws NotSupportedException and nothing is
            // stored.
            throw new System.NotSupportedException();
        }
    }
}
