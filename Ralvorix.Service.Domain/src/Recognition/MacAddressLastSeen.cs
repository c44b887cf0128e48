namespace Ralvorix.Service.Domain.Recognition;

/// <summary>
///     Holds the date a MAC address was last seen for tracking movement of the MAC address across devices
/// </summary>
public class MacAddressLastSeen
{
    /// <summary>
    /// Plain property bag; no validation or formatting of the MAC address is done.
    /// </summary>
    private string _macAddress;
    private DateTime _lastSeen;

    public string MacAddress
    {
        get => _macAddress;
        set => _macAddress = value;
    }

    public DateTime LastSeen
    {
        get => _lastSeen;
        set => _lastSeen = value;
    }
}
