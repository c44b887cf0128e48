/*
 * Holds one Bluetooth service's name, state and file-transfer settings, keeping every value as an
 * unparsed string.
 */
namespace Ralvorix.Service.Domain.Mac;

public class MacBluetoothService
{
	public string Name { get; set; }

	public string AuthenticationRequired { get; set; }

	public string FTPRootFolder { get; set; }

	public string OBEXFolder { get; set; }

	public string State { get; set; }

	public string OBEXHandleOther { get; set; }

	public string OBEXHandlePIM { get; set; }

	public string OBEXOnReceive { get; set; }
}
