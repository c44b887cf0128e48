/*
 * Works out whether a trial is current from the earliest recorded start date and the database
 * clock, and returns a TrialLicense with a status and end date that share the asset counter.
 */
using Ralvorix.Service.Utilities.Counters;
using Ralvorix.Service.Utilities.License.TrialStart;
using System;
using System.Data;

namespace Ralvorix.Service.Utilities.License.LicenseFactories
{
    public class TrialLicenseFactory
    {
        private readonly ITrialStartLookup _trialStart;
        private readonly IDateTimeService _dateTimeService;
        private readonly int _trialLengthDays;
        private readonly ICounter _licensedAssetCounter;

        public TrialLicenseFactory(ITrialStartLookup trialStart, IDateTimeService dateTimeService, int trialLengthDays, ICounter licensedAssetCounter)
        {
            _trialStart = trialStart ?? throw new ArgumentNullException("trialStart");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");
            _trialLengthDays = trialLengthDays;
            _licensedAssetCounter = licensedAssetCounter ?? throw new ArgumentNullException("licencedAssetCounter");
        }

        public TrialLicense Build(IDbConnection connection)
        {
            var startDate = _trialStart.GetTrialStart(connection);

            // With no recorded start, the licence is expired and its end date is DateTime(0), the
            // minimum DateTime value.
            if (null == startDate)
            {
                return new TrialLicense(LicenseStatus.ExpiredKey, new DateTime(0), _licensedAssetCounter);
            }
            
            // Example: start 1 March with a length of 30 days gives an end of 31 March, and at
            // exactly that end time the trial is still valid.
            var endDate = startDate.Value.AddDays(_trialLengthDays);
            var currentDate = _dateTimeService.GetDatabaseDateTime();

            // A database time earlier than the start, such as a clock set back, is treated as
            // expired just like a time past the end.
            return currentDate > endDate || currentDate < startDate
                ? new TrialLicense(LicenseStatus.ExpiredKey, endDate, _licensedAssetCounter)
                : new TrialLicense(LicenseStatus.ValidKey, endDate, _licensedAssetCounter);
        }
    }
}
