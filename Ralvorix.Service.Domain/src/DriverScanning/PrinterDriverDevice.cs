/*
 * Holds one printer device found on an asset, with its device id, name, and Antecedent and
 * Dependent strings. It has no logic of its own.
 */
namespace Ralvorix.Service.Domain.DriverScanning
{
  public class PrinterDriverDevice
  {
    public PrinterDriverDevice()
    {
    }

    public long PrinterDriverDeviceId { get; set; }
    public string DeviceId { get; set; }
    public string Name { get; set; }
    public int AssetId { get; set; }
    public string Antecedent { get; set; }
    public string Dependent { get; set; }
  }
}
