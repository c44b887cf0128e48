/*
 * Holds a named SQL Server application lock through sp_getapplock on its own unpooled connection,
 * which stays open from Acquire until Release or Dispose. The lock is owned by the session, so the
 * open connection in _connection is what keeps it, and closing that connection frees it. Release
 * only acts after a successful Acquire. Dispose releases if needed and then closes any remaining
 * connection.
 */
using System;
using System.Data;
using Ralvorix.Service.Logging;
using Microsoft.Data.SqlClient;

namespace Ralvorix.Service.Utilities.DistributedLocking;

public class SqlDistributedLock : IDistributedLock
{
    private readonly string _connectionString;
    /// <summary>
    /// Acquire opens this and leaves it open even when sp_getapplock returns a negative code; only
    /// the catch blocks, Release and Dispose clear it.
    /// </summary>
    private SqlConnection _connection;
    private readonly string _lockName;
    private readonly DistributedLockMode _mode;
    private bool _isAcquired;

    public SqlDistributedLock( string connectionString, string lockName, DistributedLockMode mode )
    {
        // Pooling is turned off so that disposing the connection ends the server session, which
        // drops the session-owned lock instead of leaving it on a pooled connection.
        _connectionString = DisablePooling( connectionString ?? throw new ArgumentNullException( nameof( connectionString ) ) );
        _lockName = lockName ?? throw new ArgumentNullException( nameof( lockName ) );
        _mode = mode;
    }

    public bool Acquire( int timeoutMilliseconds = 60000 )
    {
        try
        {
            // Suppressing any ambient transaction keeps the new connection out of it, so the
            // lock's lifetime depends only on this connection.
            using var scope = new System.Transactions.TransactionScope( System.Transactions.TransactionScopeOption.Suppress );
            // Calling Acquire again closes the earlier connection first, which ends its session
            // and any lock it still held.
            _connection?.Dispose();
            _connection = new SqlConnection( _connectionString );
            _connection.Open();

            using var command = new SqlCommand( "sp_getapplock", _connection );
            // The client timeout is in whole seconds and sits 5 s above the server-side wait:
            // 60000 ms gives 60 + 5 = 65 s, and 1500 ms gives 1 + 5 = 6 s after integer division.
            command.CommandTimeout = timeoutMilliseconds / 1000 + 5;
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue( "@Resource", _lockName );
            command.Parameters.AddWithValue( "@LockMode", LockModeToString( _mode ) );
            command.Parameters.AddWithValue( "@LockOwner", "Session" );
            command.Parameters.AddWithValue( "@LockTimeout", timeoutMilliseconds );

            var returnParameter = new SqlParameter( "@Result", SqlDbType.Int )
                { Direction = ParameterDirection.ReturnValue };
            command.Parameters.Add( returnParameter );

            command.ExecuteNonQuery();

            // sp_getapplock returns 0 or 1 when the lock is granted and a negative code otherwise;
            // a missing return value counts as -1, so the lock is not acquired.
            var result = returnParameter.Value as int? ?? -1;
            _isAcquired = result >= 0;

            return _isAcquired;
        }
        catch ( Exception ex )
        {
            Logger.Error( "Failed to acquire lock: " + _lockName, ex );

            _connection?.Dispose();
            _connection = null;

            return false;
        }
    }

    public bool Release()
    {
        // With no lock held, this returns false without calling the server; a connection left open
        // by a failed Acquire stays open until Dispose.
        if ( !_isAcquired || _connection == null )
        {
            return false;
        }

        try
        {
            using var scope = new System.Transactions.TransactionScope( System.Transactions.TransactionScopeOption.Suppress );
            using var command = new SqlCommand( "sp_releaseapplock", _connection );
            command.CommandType = CommandType.StoredProcedure;

            command.Parameters.AddWithValue( "@Resource", _lockName );
            command.Parameters.AddWithValue( "@LockOwner", "Session" );

            var returnParameter = new SqlParameter( "@Result", SqlDbType.Int )
                { Direction = ParameterDirection.ReturnValue };
            command.Parameters.Add( returnParameter );

            command.ExecuteNonQuery();

            var result = returnParameter.Value as int? ?? -1;

            var success = result >= 0;

            // Closing ends the session, so the connection is dropped even when the release call
            // reported a negative code.
            _connection.Close();
            _connection.Dispose();
            _connection = null;
            _isAcquired = false;

            return success;
        }
        catch ( Exception ex )
        {
            Logger.Error( "Failed to release lock: " + _lockName, ex );

            _connection?.Dispose();
            _connection = null;
            _isAcquired = false;

            return false;
        }
    }

    private static string LockModeToString( DistributedLockMode mode )
    {
        return mode switch
               {
                   DistributedLockMode.Exclusive => "Exclusive",
                   DistributedLockMode.Shared => "Shared",
                   _ => throw new ArgumentOutOfRangeException( nameof( mode ), mode, null )
               };
    }

    private static string DisablePooling( string connectionString )
    {
        var builder = new SqlConnectionStringBuilder( connectionString ) { Pooling = false };

        return builder.ConnectionString;
    }

    public void Dispose()
    {
        if ( _isAcquired )
        {
            try
            {
                Release();
            }
            catch ( Exception ex )
            {
                Logger.Error( "Failed to release lock: " + _lockName, ex );
            }
        }

        // This also closes a connection left open by an Acquire that did not get the lock.
        _connection?.Dispose();
        _connection = null;

        GC.SuppressFinalize( this );
    }
}
