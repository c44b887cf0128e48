/*
 * Pairs a thread with a scan identifier and the UTC time this wrapper was created, all fixed at
 * construction.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Ralvorix.Service.Utilities.BaseClasses;

public class ScanThread
{
    /// <summary>
    /// Only a null thread is rejected; uniqueScanId may be null or empty, and the start time marks
    /// construction rather than the thread's actual start.
    /// </summary>
    public ScanThread(
        Thread thread,
        string uniqueScanId)
    {
        // Validate
        if (thread == null)
        {
            throw new ArgumentNullException(
                paramName: nameof(thread));
        }

        // Initialize
        this.startTime = DateTime.UtcNow;
        this.theThread = thread;
        this.uniqueScanId = uniqueScanId;
    }


    /// <summary>
    /// Always UTC.
    /// </summary>
    public DateTime StartTime
    {
        get
        {
            return this.startTime;
        }
    }

    public Thread TheThread
    {
        get
        {
            return this.theThread;
        }
    }

    public string UniqueScanId
    {
        get
        {
            return this.uniqueScanId;
        }
    }


    /// <summary>
    /// Hidden from debugger windows; the matching properties show these values instead.
    /// </summary>
    [DebuggerBrowsable(state: DebuggerBrowsableState.Never)]
    private readonly DateTime startTime;

    [DebuggerBrowsable(state: DebuggerBrowsableState.Never)]
    private readonly Thread theThread;

    [DebuggerBrowsable(state: DebuggerBrowsableState.Never)]
    private readonly string uniqueScanId;
}
