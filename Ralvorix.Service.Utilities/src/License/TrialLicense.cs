/*
 * Trial licence whose asset limit is fixed at 100, counted through the supplied counter. Scanning,
 * running and feature checks return true whatever the status. Cluster scanning is allowed only for
 * ValidKey or ExpiredKey.
 */
using Ralvorix.Service.Utilities.Counters;
using Ralvorix.Service.Utilities.License.Permissions;
using Ralvorix.Service.Utilities.Limits;
using System;
using System.Data;

namespace Ralvorix.Service.Utilities.License
{
    public class TrialLicense
        : ILicense
          , ISqlServerScanningPermission
          , IAssetLimit
          , IRunRalvorixPermission
          , IWindowsClusterScanningPermission
    {
        /// <summary>
        /// Public mutable field set from the constructor. It is separate from LicenseEndDate, which
        /// the constructor never sets.
        /// </summary>
        public DateTime End;

        private LicenseStatus _status;
        private readonly ILimit _limit;
        private readonly string _orderReference;
        private readonly string _orderedByEmail;
        private DateTime _licenseEndDate;
        private bool _validated;

        public TrialLicense(LicenseStatus status, DateTime end, ICounter licensedAssetCounter)
        {
            Status = status;
            End = end;
            // Going over the limit means more than 100 assets, so a count of exactly 100 is still
            // within the trial.
            _limit = new CounterLimit(100, licensedAssetCounter);
        }

        public LicenseType Type => LicenseType.Trial;

        public LicenseStatus Status
        {
            get => _status;
            set => _status = value;
        }

        public string OrderReference => _orderReference;

        public string OrderedByEmail => _orderedByEmail;

        public DateTime LicenseEndDate
        {
            get => _licenseEndDate;
            set => _licenseEndDate = value;
        }

        public bool Validated => _validated;

        private void Validated_(bool value)
        {
            _validated = value;
        }

        /// <summary>
        /// Allowed regardless of status, unlike RalvorixLicense.
        /// </summary>
        public bool IsSqlServerScanningAllowed()
        {
            return true;
        }

        public bool IsOverAssetLimit(IDbConnection connection)
        {
            // The counter is queried on each call through the given connection, and no count is
            // cached.
            return _limit.IsOverLimit(connection);
        }

        public bool IsAllowedToRunRalvorix()
        {
            return true;
        }

        public override string ToString()
        {
            // Example output is "Trial License End:" followed by the date, with " (ExpiredKey)"
            // appended only when the status is not ValidKey.
            var s = "Trial License End:" + End;
            if (Status != LicenseStatus.ValidKey)
            {
                s += " (" + Status + ")";
            }
            return s;
        }

        public bool HasAccessToFeatures()
        {
            return true;
        }

        public bool DoesNotHaveAccessToFeatures()
        {
            return !HasAccessToFeatures();
        }

        public bool IsWindowsClusterScanningAllowed()
        {
            // Any status other than ValidKey or ExpiredKey returns false here, unlike the other
            // checks in this class.
            return Status == LicenseStatus.ValidKey || Status == LicenseStatus.ExpiredKey;
        }

        public bool IsTrialLicenseAllowed()
        {
            // Always false for this type.
            return false;
        }
    }

}
