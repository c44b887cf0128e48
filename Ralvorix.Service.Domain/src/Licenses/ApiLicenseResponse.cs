/*
 * Holds an access flag and a reason, which Newtonsoft binds explicitly to the JSON properties
 * GetsAccess and Reason.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Licenses;

public class ApiLicenseResponse
{
    private bool _getsAccess;
    private string _reason;

    [JsonProperty("GetsAccess")]
    public bool GetsAccess
    {
        get => _getsAccess;
        set => _getsAccess = value;
    }

    [JsonProperty("Reason")]
    public string Reason
    {
        get => _reason;
        set => _reason = value;
    }
}
