/*
 * A limit that gives its value and checks, through a database connection, whether it is exceeded.
 */
using System.Data;

namespace Ralvorix.Service.Utilities.Limits
{
    public interface ILimit
    {
        bool IsOverLimit(IDbConnection connection);

        int GetLimit();
    }
}
