namespace Ralvorix.Service.Domain.Recognition;

/// <summary>
/// Result of one recognition, carrying the outcome state, the identifiers found and the
/// fingerprints used.
/// </summary>
public class RecognitionInfo
{
    private int? _assetId;
    private string _macAddress;
    private string _state;
    /// <summary>
    /// Not initialized, so it stays null until it is assigned.
    /// </summary>
    private IList<IFingerPrint> _deviceFingerPrints;
    /// <summary>
    /// Guid.Empty when not set, unlike AssetId, which can be null.
    /// </summary>
    private Guid _deviceId;

    /// <summary>
    /// The asset id after a recognition.
    /// </summary>
    public int? AssetId
    {
        get => _assetId;
        set => _assetId = value;
    }

    /// <summary>
    /// The MAC Address of the device in the recognition request.
    /// </summary>
    public string MacAddress
    {
        get => _macAddress;
        set => _macAddress = value;
    }

    /// <summary>
    /// Holds the outcome of the recognition, like recognized, created recognition-create, unrecognized, etc...
    /// </summary>
    public string State
    {
        get => _state;
        set => _state = value;
    }

    /// <summary>
    /// Holds the protocols that delivered data during the scanning of the device and the data that is collected during scanning.
    /// </summary>
    public IList<IFingerPrint> DeviceFingerPrints
    {
        get => _deviceFingerPrints;
        set => _deviceFingerPrints = value;
    }

    /// <summary>
    /// The id of the device after a recognition.
    /// </summary>
    public Guid DeviceId
    {
        get => _deviceId;
        set => _deviceId = value;
    }
}
