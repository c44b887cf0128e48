/*
 * A mutable struct describing one scan server: name, version, status, asset counts, role, and the
 * last scan time and message.
 */
using Ralvorix.Service.Domain.Lec.Enums;
using Ralvorix.Service.Utilities;

namespace Ralvorix.Service.Domain.Lec;

public struct ScanServerData
{
    /// <summary>
    /// The readonly getters let these properties be read on readonly instances without a defensive
    /// copy of the struct.
    /// </summary>
    public string ScanServerName { readonly get; set; }
    public string ScanServerVersion { readonly get; set; }
    public ScanServerStatus ScanServerStatus { readonly get; set; }

    /// <summary>
    /// Derived on each read by EnumHelper.GetDescription from ScanServerStatus, so it has no setter
    /// and follows that property.
    /// </summary>
    public string ScanServerStatusMessage => EnumHelper.GetDescription(ScanServerStatus);

    public long? TotalScannedAssets { readonly get; set; }
    public long? NewAssetsLast30Days { readonly get; set; }
    public ScanServerRole ScanServerPriority { readonly get; set; }
    public DateTime? LastScannedAt { readonly get; set; }
    public string LastScannedMessage { readonly get; set; }
}
