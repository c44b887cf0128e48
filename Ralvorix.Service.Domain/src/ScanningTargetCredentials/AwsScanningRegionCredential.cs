/*
 * Closes ScanningTargetCredential over AwsScanningRegion and adds no members of its own.
 */
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    public class AwsScanningRegionCredential : ScanningTargetCredential<AwsScanningRegion>
    {
    }
}
