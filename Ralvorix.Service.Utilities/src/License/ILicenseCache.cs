/*
 * Holds the current license with its key, type and status, plus flags for having a license, for a
 * trial and for a fresh install; RefreshLicense takes a last-update time, a connection, an install
 * status and a whitelist.
 */
using System;
using System.Data;

namespace Ralvorix.Service.Utilities.License
{
    public interface ILicenseCache
    {
        bool HasLicense { get; }

        bool IsTrialLicense { get; }

        bool IsFreshInstall { get; }

        ILicense License { get; }

        LicenseType LicenseType { get; }

        LicenseStatus LicenseStatus { get; }

        string LicenseKey { get; }

        void RefreshLicense(DateTime? lastUpdate, IDbConnection conn, int installStatus, string whitelist);
    }
}
