/*
 * Creates lock objects bound to the injected database's connection string; each call returns a new
 * lock that is not yet acquired and that the caller must acquire and dispose.
 */
using Ralvorix.Service.Utilities.Data;

namespace Ralvorix.Service.Utilities.DistributedLocking;

public class SqlDistributedLockProvider : IDistributedLockProvider
{
    private readonly IDB _db;

    public SqlDistributedLockProvider( IDB db )
    {
        _db = db;
    }

    public IDistributedLock Create( string lockName, DistributedLockMode mode )
    {
        return new SqlDistributedLock( _db.ConnectionString, lockName, mode );
    }
}
