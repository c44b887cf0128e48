/*
 * Answers with a single bool whether SQL Server scanning is permitted.
 */
namespace Ralvorix.Service.Utilities.License.Permissions
{
    public interface ISqlServerScanningPermission
    {
        bool IsSqlServerScanningAllowed();
    }
}
