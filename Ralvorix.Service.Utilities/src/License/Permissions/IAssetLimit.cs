/*
 * Checks, through a database connection, whether the asset limit is exceeded.
 */
using System.Data;

namespace Ralvorix.Service.Utilities.License.Permissions
{
    public interface IAssetLimit
    {
        bool IsOverAssetLimit(IDbConnection connection);
    }
}
