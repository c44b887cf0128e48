/*
 * Carries thirteen boolean properties and a reference to a CloudPrerequisitesCheck. It only stores
 * values: which flags are set, and what they are compared against, is decided by the code that
 * uses it.
 */
namespace Ralvorix.Service.Domain.Lec;

public class CloudPrerequisitesCheckDiff
{
    public bool HasServiceTLs1Dot2NewValue { get; set; }
    public bool HasServiceInternetAccessNewValue { get; set; }
    public bool HasMinimumRalvorixVersionNewValue { get; set; }
    public bool MinimumRalvorixVersionNewValue { get; set; }
    public bool AutoFixTlsNewValue { get; set; }
    public bool HasWebsiteTls1Dot2NewValue { get; set; }
    public bool HasWebsiteInternetAccessNewValue { get; set; }
    public bool IsServiceUpNewValue { get; set; }
    public bool HasValidRalvorixLicenseNewValue { get; set; }
    public bool HasCorrectDatabaseRightsNewValue { get; set; }
    public bool HasEnoughDiskSpaceNewValue { get; set; }
    public bool HasItAssetDataPlatformEnoughCapacityNewValue { get; set; }
    public bool IsDatabaseHostedOnWindowsNewValue { get; set; }
    /// <summary>
    /// Nothing here keeps this check in step with the flags above, so callers must set both.
    /// </summary>
    public CloudPrerequisitesCheck LatestCloudPrerequisitesCheck { get; set; }
}
