using System;
using System.Data;

namespace Ralvorix.Service.Utilities.License.TrialStart
{
    public interface ITrialStartLookup
    {
        /// <summary>
        /// Null when no trial start is recorded.
        /// </summary>
        DateTime? GetTrialStart(IDbConnection connection);
    }
}
