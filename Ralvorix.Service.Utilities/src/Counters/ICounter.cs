/*
 * Returns a count, read through a database connection that the caller passes in.
 */
using System.Data;

namespace Ralvorix.Service.Utilities.Counters
{
    public interface ICounter
    {
        int Count(IDbConnection connection);
    }
}
