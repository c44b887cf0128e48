/*
 * Builds a RalvorixLicense from the licence source. Any failure or missing result falls back to a
 * fixed Unlicensed record. The blacklist filter, asset counter and date service are shared with
 * every licence built, while the remaining arguments pass straight through.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Counters;
using Ralvorix.Service.Utilities.Filters;
using System;
using System.Data;

namespace Ralvorix.Service.Utilities.License.LicenseFactories
{
    public class RalvorixLicenseFactory
    {
        private readonly ILicenseInformationSource _licenseSource;
        private readonly IFilter<string> _blacklistChecker;
        private readonly ICounter _licensedAssetCounter;
        private readonly IDateTimeService _dateTimeService;

        /// <summary>
        /// All four dependencies are required, and a null throws ArgumentNullException at
        /// construction rather than later inside Build.
        /// </summary>
        public RalvorixLicenseFactory(ILicenseInformationSource licenseSource, IFilter<string> blacklistChecker, ICounter licensedAssetCounter, IDateTimeService dateTimeService)
        {
            _licenseSource = licenseSource ?? throw new ArgumentNullException("licenseSource");
            _blacklistChecker = blacklistChecker ?? throw new ArgumentNullException("blacklistChecker");
            _licensedAssetCounter = licensedAssetCounter ?? throw new ArgumentNullException("licensedAssetCounter");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
        }

        /// <summary>
        /// trialStatus defaults to ValidKey but may be null, and it is forwarded unchanged to the
        /// licence source.
        /// </summary>
        public RalvorixLicense Build(IDbConnection connection, bool isUnknownLicense, DateTime lastUpdate, string whitelist, LicenseStatus? trialStatus = LicenseStatus.ValidKey)
        {
            LicenseInformation result = null;

            // Exceptions from the source are logged and swallowed, so Build does not propagate
            // them and uses the fallback below.
            try
            {
                result = _licenseSource.GetLicenseInformation(connection, trialStatus);
            }
            catch (Exception e)
            {
                Logger.Error("LicenseFactory Error", e);
            }

            // A null or failed lookup yields an Unlicensed record: it ends one year after the
            // database time, has order reference "System", an empty email and -2 allowed assets,
            // and is authorised but not validated.
            return result == null
                ? new RalvorixLicense(
                    new LicenseInformation(
                        _dateTimeService.GetDatabaseDateTime().AddYears(1),
                        LicenseType.Unlicensed,
                        "System",
                        string.Empty,
                        -2,
                        true,
                        false),
                    _blacklistChecker,
                    _licensedAssetCounter,
                    _dateTimeService, isUnknownLicense, lastUpdate, whitelist)
                : new RalvorixLicense(result, _blacklistChecker, _licensedAssetCounter, _dateTimeService, isUnknownLicense, lastUpdate, whitelist);
        }
    }
}
