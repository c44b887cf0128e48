using System.Data;

namespace Ralvorix.Service.Utilities.License.Permissions
{
    public interface IScanserverLimit
    {
        /// <summary>
        /// Uses the caller's connection to check the limit.
        /// </summary>
        bool IsOverScanServerLimit(IDbConnection connection);
        int GetScanServerLimit();
    }
}
