/*
 * Closes ScanningTargetCredential over IntuneScanningTarget; every member comes from the base
 * class.
 */
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    public class IntuneScanningTargetCredential : ScanningTargetCredential<IntuneScanningTarget>
    {
    }
}
