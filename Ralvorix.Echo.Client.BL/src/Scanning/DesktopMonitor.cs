/*
 * Holds one monitor's device identifier, manufacturer and model as strings.
 */
namespace Ralvorix.Echo.Client.BL.Scanning;

public class DesktopMonitor
{
    public string PNPDEviceID { get; set; }
    public string MonitorManufacturer { get; set; }
    public string Model { get; set; }
}
