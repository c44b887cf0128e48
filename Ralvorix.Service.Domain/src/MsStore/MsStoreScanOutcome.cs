/*
 * Pairs a scan status with a list of results. Only the three static factories can create one,
 * because the constructor is private.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.MsStore;

public sealed class MsStoreScanOutcome
{
    private readonly MsStoreScanStatus _status;
    private readonly List<MsStoreScanResult> _results;

    private MsStoreScanOutcome(MsStoreScanStatus status, List<MsStoreScanResult> results)
    {
        _status = status;
        // A null list from Succeeded becomes an empty list, so Succeeded(null) still reports
        // success, with no results.
        _results = results ?? new List<MsStoreScanResult>();
    }

    public MsStoreScanStatus Status => _status;

    /// <summary>
    /// Returns the stored list itself, so a caller's changes show up in this outcome.
    /// </summary>
    public List<MsStoreScanResult> Results => _results;

    public static MsStoreScanOutcome Succeeded(List<MsStoreScanResult> results)
    {
        return new MsStoreScanOutcome(MsStoreScanStatus.Succeeded, results);
    }

    public static MsStoreScanOutcome NotAvailable()
    {
        return new MsStoreScanOutcome(MsStoreScanStatus.NotAvailable, new List<MsStoreScanResult>());
    }

    public static MsStoreScanOutcome Failed()
    {
        return new MsStoreScanOutcome(MsStoreScanStatus.Failed, new List<MsStoreScanResult>());
    }
}
