/*
 *  @name Ralvorix.Service.Utilities.Unopinionated.BaseClasses.IPAddressToScan
 *  @description (BaseClasses) Wrapper class for an IP address to be scanned.
 *  @dependencies N/A
 */

namespace Ralvorix.Service.Utilities.BaseClasses
{
	/// <summary>
	/// A new instance has every flag false, PingTimeOut and both ports zero, all strings null and
	/// ScanMethod at default(ScanMethod). Nothing is checked on assignment, so a negative timeout
	/// or a port above 65535 is kept as given.
	/// </summary>
	public class IpAddressToScan
	{
		private bool dontping;

		private bool ipIgnoreWindows;

		private bool ipIgnoreKnownWindows;

		/// <summary>
		/// Kept as text and never parsed here, so a malformed address passes through unchanged.
		/// </summary>
		private string iPToPing;

		/// <summary>
		/// Zero unless set; the unit is not fixed by this class.
		/// </summary>
		private int pingTimeOut;

		private bool noSsh;

		/// <summary>
		/// SshPort and SipPort both start at zero, so a caller must set them before using them as
		/// real ports.
		/// </summary>
		private int sshPort;

		private int sipPort;

		private bool savePingedIP;

		private ScanMethod scanMethod;

		private string scanMethodDescription;

		private string macAddress;

		private bool forceFullRescan;

		public bool Dontping
		{
			get
			{
				return dontping;
			}
			set
			{
				dontping = value;
			}
		}

		public bool IPIgnoreWindows
		{
			get
			{
				return ipIgnoreWindows;
			}
			set
			{
				ipIgnoreWindows = value;
			}
		}

		public bool IPIgnoreKnownWindows
		{
			get
			{
				return ipIgnoreKnownWindows;
			}
			set
			{
				ipIgnoreKnownWindows = value;
			}
		}

		public string IPToPing
		{
			get
			{
				return iPToPing;
			}
			set
			{
				iPToPing = value;
			}
		}

		public int PingTimeOut
		{
			get
			{
				return pingTimeOut;
			}
			set
			{
				pingTimeOut = value;
			}
		}

		public bool NoSsh
		{
			get
			{
				return noSsh;
			}
			set
			{
				noSsh = value;
			}
		}

		public int SshPort
		{
			get
			{
				return sshPort;
			}
			set
			{
				sshPort = value;
			}
		}

		public int SipPort
		{
			get
			{
				return sipPort;
			}
			set
			{
				sipPort = value;
			}
		}

		public bool SavePingedIP
		{
			get
			{
				return savePingedIP;
			}
			set
			{
				savePingedIP = value;
			}
		}

		public ScanMethod ScanMethod
		{
			get
			{
				return scanMethod;
			}
			set
			{
				scanMethod = value;
			}
		}

		/// <summary>
		/// Set separately from ScanMethod, so nothing here keeps the two in step.
		/// </summary>
		public string ScanMethodDescription
		{
			get
			{
				return scanMethodDescription;
			}
			set
			{
				scanMethodDescription = value;
			}
		}

		public string MacAddress
		{
			get
			{
				return macAddress;
			}
			set
			{
				macAddress = value;
			}
		}

		/// <summary>
		/// False by default, so a caller has to opt in to a full rescan.
		/// </summary>
		public bool ForceFullRescan
		{
			get
			{
				return forceFullRescan;
			}
			set
			{
				forceFullRescan = value;
			}
		}
	}
}
