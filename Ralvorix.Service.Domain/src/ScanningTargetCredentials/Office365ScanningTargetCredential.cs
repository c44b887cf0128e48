/*
 * Closes ScanningTargetCredential over Office365ScanningTarget; every member comes from the base
 * class.
 */
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    public class Office365ScanningTargetCredential : ScanningTargetCredential<Office365ScanningTarget>
    {
    }
}
