/*
 * Collects the WMI objects a query creates and disposes them together, last added first. Get
 * builds and registers a searcher, applies the caller's options or the static defaults and an
 * optional scope, then runs the query. EnumerateCollection registers the collection, its
 * enumerator and every object it yields, so disposing this instance releases everything the caller
 * enumerated. Because EnumerateCollection is an iterator, these registrations happen only as the
 * result is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Management;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Wmi;

namespace Ralvorix.Service.Utilities;

public class ManagementObjectDisposer : IDisposable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly List<IDisposable> disposables = new();

    public static readonly System.Management.EnumerationOptions DefaultEnumerationSettings;

    /// <summary>
    /// The defaults give a forward-only enumeration that returns at once and fetches objects as
    /// they are read, with a timeout taken from WmiUtils.
    /// </summary>
    static ManagementObjectDisposer()
    {
        System.Management.EnumerationOptions options = new()
        {
            Rewindable = false,
            ReturnImmediately = true,
            Timeout = WmiUtils.GetQueryTimeoutFromSettingsOrDefaultTo15Minutes()
        };
        DefaultEnumerationSettings = options;
    }

    /// <summary>
    /// ManagementObject is tested first because it derives from ManagementBaseObject. Calling
    /// through the concrete type binds to a Dispose that the type declares itself, if it hides the
    /// inherited one.
    /// </summary>
    public static void DisposeOne(IDisposable disposable)
    {
        if (disposable is ManagementObject managementObject)
        {
            managementObject.Dispose();
            return;
        }
        if (disposable is ManagementBaseObject managementBaseObject)
        {
            managementBaseObject.Dispose();
            return;
        }
        disposable.Dispose();
    }

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // Reverse order releases each object before the enumerator, collection and searcher
            // that produced it. A failure is logged and the loop goes on, and the list is cleared
            // so a second Dispose does nothing.
            foreach (IDisposable disposable in Enumerable.Reverse(this.disposables))
            {
                try
                {
                    DisposeOne(disposable);
                }
                catch (Exception exception)
                {
                    Logger.Error($"Error while disposing {disposable.GetType()}", exception);
                }
            }

            this.disposables.Clear();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public T Add<T>(T disposable) where T : IDisposable
    {
        this.disposables.Add(disposable);
        return disposable;
    }


    public IEnumerable<ManagementBaseObject> Get(string query, ManagementScope scope = null, System.Management.EnumerationOptions options = null)
    {
        ManagementObjectSearcher managementObjectSearcher = Add(new ManagementObjectSearcher(new ObjectQuery(query)));
        if (options != null)
        {
            managementObjectSearcher.Options = options;
        }
        else
        {
            managementObjectSearcher.Options = DefaultEnumerationSettings;
        }
        if (scope != null)
        {
            managementObjectSearcher.Scope = scope;
        }

        var get = managementObjectSearcher.Get();
        return EnumerateCollection(get);
    }

    public IEnumerable<ManagementBaseObject> EnumerateCollection(ManagementObjectCollection collection)
    {

        Add(collection);
        ManagementObjectCollection.ManagementObjectEnumerator em = Add(collection.GetEnumerator());
        while (em.MoveNext())
        {
            yield return Add(em.Current);
        }
    }
}
