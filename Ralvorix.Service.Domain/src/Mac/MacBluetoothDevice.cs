/*
 * Holds one Bluetooth device's details with no validation or parsing; even the yes/no flags are
 * plain strings.
 */
namespace Ralvorix.Service.Domain.Mac;

public class MacBluetoothDevice
{
	public string Name { get; set; }

	public string Address { get; set; }

	/// <summary>
	/// A string, not a bool; nothing here converts it.
	/// </summary>
	public string IsConnected { get; set; }

	public string IsFavorite { get; set; }

	public string IsPaired { get; set; }

	public string Manufacturer { get; set; }

	public string Services { get; set; }

	public string Type { get; set; }

	public string FwVersion { get; set; }

	public string ProductId { get; set; }

	public string VendorId { get; set; }
}
