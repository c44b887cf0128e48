using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.IT.Device;

/// <summary>
/// Record of one device as reported by a sensor scan. Every property has a setter and none is
/// validated, so callers must keep the fields consistent themselves.
/// </summary>
public class Device
{
    public Guid Id { get; set; }

    public Guid SensorId { get; set; }
    public string SensorName { get; set; }

    /// <summary>
    /// Nullable, so a device can exist without being tied to an action.
    /// </summary>
    public Guid? ActionId { get; set; }

    /// <summary>
    /// True when device is skipped during scan, either because of local scan mode or plain fingerprint checking
    /// </summary>
    public bool IsLocalScan { get; set; }

    public string DeviceName { get; set; }
    public string IpAddress { get; set; }

    /// <summary>
    ///     Reveals if a device had a reply to the IP "ping"(note: there are other ways to detect a remote device's presence,
    ///     so a null value doesn't mean there isn't one!)
    /// </summary>
    public bool? IsReachable { get; set; }

    public string Mac { get; set; }

    /// <summary>
    ///     If the MAC Address was set manually - (first byte 02/06/0A/0E)
    /// </summary>
    public bool? IsMacLocallyAdministered { get; set; }

    public string MacVendor { get; set; }
    public string Brand { get; set; }
    public string Model { get; set; }
    public string OsName { get; set; }
    public string OsBuild { get; set; }
    public string OsVersion { get; set; }
    public string TypeGroupName { get; set; }
    public string TypeName { get; set; }
    public string LsTypeName { get; set; }

    /// <summary>
    /// Only set when device is detected. Will always be null when device is skipped
    /// </summary>
    public string Type { get; set; }
    public bool? IsFamily { get; set; }
    public string RecognitionType { get; set; }
    public int? Rank { get; set; }
    public string Serial { get; set; }
    public int? TypeId { get; set; }
    public int? BrandId { get; set; }
    public int? ModelId { get; set; }
    public int? OsId { get; set; }
    public string HwCpe { get; set; }
    public string FwCpe { get; set; }
    public string OsCpe { get; set; }
    public string ScanType { get; set; }

    /// <summary>
    /// If set, device is excluded from import
    /// </summary>
    public string ExclusionReason { get; set; }

    /// <summary>
    /// Starts empty rather than null, so it can be compared or stored before any hash has been
    /// computed.
    /// </summary>
    public string Hash { get; set; } = string.Empty;
    /// <summary>
    /// MinValue marks "never updated", so any real timestamp compares as newer.
    /// </summary>
    public DateTimeOffset LastUpdated { get; set; } = DateTimeOffset.MinValue;
    /// <summary>
    /// MinValue marks "never synced", so a LastUpdated later than this value stays detectable until
    /// the first sync.
    /// </summary>
    public DateTimeOffset LastSynced { get; set; } = DateTimeOffset.MinValue;

    /// <summary>
    /// Asset key returned by our core service. Signed as DeviceFeedBackRequest<T> to corresponding device by intune identifier
    /// </summary>
    public Guid? AssetKey { get; set; }

    /// <summary>
    /// non null when asset is processed in IT 
    /// only used to check when the data has been updated
    /// </summary>
    public DateTimeOffset? ProcessedAt { get; set; }

    /// <summary>
    /// Starts at zero on each new instance. Nothing here resets or caps it, so callers own both.
    /// </summary>
    public int FeedbackRetryCount { get; set; } = 0;

    /// <summary>
    /// Keeps track of the last device feedback attempt
    /// </summary>
    public DateTimeOffset? LastFeedbackAttempt { get; set; }

    /// <summary>
    /// List of ip protocols with port numbers
    /// </summary>
    public List<DeviceProtocol> Protocols { get; set; } = new List<DeviceProtocol>();
    /// <summary>
    /// Unlike Protocols, this is not initialised and is null until assigned.
    /// </summary>
    public DeviceFingerprint DeviceFingerprint { get; set; }
    /// <summary>
    /// Key-value map of device properties that can be added to a device during a scan
    /// </summary>
    public Dictionary<string, string> ExtendedInformation { get; set; }
}
