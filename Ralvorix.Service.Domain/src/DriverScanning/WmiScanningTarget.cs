using System.Security;

namespace Ralvorix.Service.Domain.DriverScanning;

/// <summary>
/// Target for a WMI driver scan; either AssetName or IpAddress identifies the machine, and the
/// credentials travel with it.
/// </summary>
public class WmiScanningTarget
{
	public int AssetId { get; set; }

	/// <summary>
	/// Name of asset. Will not always be left empty when using IpAddress
	/// </summary>
	public string AssetName { get; set; }

	/// <summary>
	/// Contains calue like "WORKSTATION-01_00-00-00-00-00-00" for duplicate computer names
	/// </summary>
	public string AssetUnique { get; set; }

	public string UserName { get; set; }
	public SecureString Password { get; set; }

	public string IpAddress { get; set; }

	public bool EnablePrivileges { get; set; }
	public bool EnsureConnected { get; set; }
	public bool HasCredentials => !string.IsNullOrEmpty(UserName) && Password != null;
}
