/*
 * Collects the outcome of an SCCM scan: the server found, scanning target error messages and
 * whether a valid credential was found.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Sccm;

public class SccmScanResult
{
    private SccmServer _sccmServer;
    /// <summary>
    /// Created once and exposed without a setter, so callers add errors to this same list.
    /// </summary>
    private readonly List<string> _scanningTargetErrors = new List<string>();
    private bool _validCredentialFound;

    public SccmScanResult()
    {
        
    }

    public SccmServer SccmServer
    {
        get => _sccmServer;
        set => _sccmServer = value;
    }

    public List<string> ScanningTargetErrors => _scanningTargetErrors;

    public bool ValidCredentialFound
    {
        get => _validCredentialFound;
        set => _validCredentialFound = value;
    }
}
