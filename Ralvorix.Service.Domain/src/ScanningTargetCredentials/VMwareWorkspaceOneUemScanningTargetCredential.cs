/*
 * Closes ScanningTargetCredential over VMwareWorkspaceOneUemScanningTarget; every member comes
 * from the base class.
 */
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    public class VMwareWorkspaceOneUemScanningTargetCredential : ScanningTargetCredential<VMwareWorkspaceOneUemScanningTarget>
    {
    }
}
