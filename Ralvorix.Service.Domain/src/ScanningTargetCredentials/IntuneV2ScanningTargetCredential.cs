/*
 * Closes ScanningTargetCredential over IntuneV2ScanningTarget; every member comes from the base
 * class.
 */
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    public class IntuneV2ScanningTargetCredential : ScanningTargetCredential<IntuneV2ScanningTarget>
    {
    }
}
