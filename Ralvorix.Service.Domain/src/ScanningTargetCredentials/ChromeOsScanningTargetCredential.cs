/*
 * Closes ScanningTargetCredential over ChromeOsScanningTarget; every member comes from the base
 * class.
 */
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials;

public class ChromeOsScanningTargetCredential : ScanningTargetCredential<ChromeOsScanningTarget>
{
}
