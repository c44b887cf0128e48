using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Utilities.Caching;

/// <summary>
/// Represents the cache of data associated with certain icons, e.g. login/host credentials, printers, devices, etc...
///
/// Use this abstract class to implement your own cache with minimum code.
/// Supports only caches that can be loaded using SQL queries & requires an ID property to be set for each item in the cache.
/// </summary>
/// <typeparam name="K">Key type</typeparam>
/// <typeparam name="T">Data type</typeparam>
public abstract class SimpleDataCache<K, T> : AbstractDataCache<K, T> where K : IComparable<K> where T : ICachedData<K>
{
    /// <summary>
    /// QUERY DATA NEEDED TO POPULATE THE CACHE
    /// </summary>
    /// <param name="conn">dbconnection of the table where the data needs to be fetched from.</param>
    /// <returns>Populated datatable from the required table.</returns>
    protected abstract DataTable LoadData(IDbConnection conn);

    /// <summary>
    /// CREATE DATA OBJECT
    /// </summary>
    /// <param name="data">Datarow of the table.</param>
    /// <returns>Represents inventory data of type T</returns>
    protected abstract T CreateData(DataRow data);

    protected SimpleDataCache() { }

    protected SimpleDataCache(IEqualityComparer<K> comparer) : base(comparer) { }

    /// <summary>
    /// LoadData runs before WriteData, so only the clear and refill happen inside it. If the query
    /// throws, Cache is never cleared and keeps its previous contents.
    /// </summary>
    public override void Update(IDbConnection conn)
    {
        using (var table = LoadData(conn))
        {
            WriteData(() =>
            {
                Cache.Clear();
                AddMultiple(table);
            });
        }
    }

    protected virtual bool IsValid(T data)
    {
        return true;
    }

    private void AddMultiple(DataTable table)
    {
        foreach (DataRow row in table.Rows) Add(row);
    }

    private void Add(DataRow data)
    {
        // A failing row is logged and skipped, so the remaining rows still load.
        try
        {
            var item = CreateData(data);
            if (IsValid(item))
            {
                item = OnUpdate(item);
                // Rows with the same Id overwrite each other, so the last one read wins. The key
                // comes from the item OnUpdate returned.
                Cache[item.Id] = item;
            }
            else
                PrintWarning(item);
        }
        catch (Exception exc)
        {
            DBGException(exc, data);
        }
    }

    /// <summary>
    /// Optional method to provide additional normalization/enrichment/etc that does not depend on another cache being loaded.
    /// </summary>
    protected virtual T OnUpdate(T data)
    {
        return data;
    }

    private void PrintWarning(T data)
    {
        // Formatting data for the message can itself throw. That is logged here so the load is not
        // stopped.
        try
        {
            Logger.LogSection(LogSection._COMM_CACHE_DATA,
                LogLevel.VeryVerbose,
                $"{GetType().Name} not valid for insert to cache. ID: {data.Id} Data: {data}");
        }
        catch (Exception exc)
        {
            Logger.DBG(exc, "Warning print failed for " + GetType().Name);
        }
    }

    private static void DBGException(Exception exc, DataRow data)
    {
        // Logs the second column as the ID only when the row has more than one column.
        Logger.DBG(exc, (data.ItemArray.Length > 1 ? " ID: " + data[1] + "" : ""));
    }
}
