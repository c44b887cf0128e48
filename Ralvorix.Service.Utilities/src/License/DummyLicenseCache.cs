/*
 * Serves as a license cache whose values are plain settable properties. RefreshLicense does
 * nothing, so it reports only what callers assign, and LicenseKey keeps its default value.
 */
using System;
using System.Data;

namespace Ralvorix.Service.Utilities.License
{
  public class DummyLicenseCache : ILicenseCache
  {
    public bool HasLicense { get; set; }

    public bool IsTrialLicense { get; set; }

    public bool IsFreshInstall { get; set; }

    public ILicense License { get; set; }

    public void RefreshLicense(
      DateTime? lastUpdate,
      IDbConnection conn,
      int installStatus,
      string whitelist)
    {
    }

    public LicenseType LicenseType { get; set; }

    public LicenseStatus LicenseStatus { get; set; }

    public string LicenseKey { get; private set; }
  }
}
