/*
 *  @name Ralvorix.Service.Utilities.Unopinionated.BaseClasses.InterfaceInfo
 *  @description (BaseClasses) Represents a network interface.
 */

using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.BaseClasses
{
	/// <summary>
	/// Every value is kept as a plain string with no parsing or checks. A new instance leaves all
	/// fields null, including both lists, so callers must assign connectedDevices and vlans before
	/// adding to them.
	/// </summary>
	public class InterfaceInfo
	{
		private string index;

		private string descr;

		private string name;
		
		private string alias;

		private string type;

		private string mtu;

		private string speed;

		private string highspeed;

		private string physAddress;

		private string adminStatus;

		private string operStatus;

		private string defaultGateway;

		private string ipAddress;

		private string mask;

		/// <summary>
		/// Backs connectedDevices; the setter stores the caller's list reference, so later changes
		/// made through either reference show in both.
		/// </summary>
		private List<string> connectedDeviceList;

		/// <summary>
		/// IpAddress is held as one string and this class never splits or joins it, so a value
		/// carrying several addresses depends on writers and readers agreeing on this separator.
		/// </summary>
		public const char IpAddressDelimiter = ';';

		/// <summary>
		/// Backs vlans and, like connectedDeviceList, is null until a list is assigned.
		/// </summary>
		private List<string> vlan;

		public InterfaceInfo()
		{
		}

		public List<string> connectedDevices
		{
			get => connectedDeviceList;
			set => connectedDeviceList = value;
		}

		public List<string> vlans
		{
			get => vlan;
			set => vlan = value;
		}

		/// <summary>
		/// Index is text, so an ordinal sort puts "10" before "9"; convert it first if numeric
		/// order matters.
		/// </summary>
		public string Index
		{
			get
			{
				return index;
			}
			set
			{
				index = value;
			}
		}

		public string Descr
		{
			get
			{
				return descr;
			}
			set
			{
				descr = value;
			}
		}

		public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public string Alias
		{
			get
			{
				return alias;
			}
			set
			{
				alias = value;
			}
		}

		public string Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		/// <summary>
		/// MTU, Speed and HighSpeed are stored exactly as given; any conversion to numbers is left
		/// to the code reading them.
		/// </summary>
		public string MTU
		{
			get
			{
				return mtu;
			}
			set
			{
				mtu = value;
			}
		}

		public string Speed
		{
			get
			{
				return speed;
			}
			set
			{
				speed = value;
			}
		}

		public string HighSpeed
		{
			get
			{
				return highspeed;
			}
			set
			{
				highspeed = value;
			}
		}

		public string PhysAddress
		{
			get
			{
				return physAddress;
			}
			set
			{
				physAddress = value;
			}
		}

		public string AdminStatus
		{
			get
			{
				return adminStatus;
			}
			set
			{
				adminStatus = value;
			}
		}

		public string OperStatus
		{
			get
			{
				return operStatus;
			}
			set
			{
				operStatus = value;
			}
		}

		public string DefaultGateway
		{
			get
			{
				return defaultGateway;
			}
			set
			{
				defaultGateway = value;
			}
		}

		public string IpAddress
		{
			get
			{
				return ipAddress;
			}
			set
			{
				ipAddress = value;
			}
		}

		public string Mask
		{
			get
			{
				return mask;
			}
			set
			{
				mask = value;
			}
		}
	}
}
