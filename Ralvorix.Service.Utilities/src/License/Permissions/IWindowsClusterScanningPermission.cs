/*
 * Answers with a single bool whether Windows cluster scanning is permitted.
 */
namespace Ralvorix.Service.Utilities.License.Permissions
{
    public interface IWindowsClusterScanningPermission
    {
        bool IsWindowsClusterScanningAllowed();
    }
}
