/*
 *  @name Ralvorix.Service.Utilities.Unopinionated.BaseClasses.Monitor
 *  @description Monitor information.
 */

using System;

namespace Ralvorix.Service.Utilities.BaseClasses
{
	public class Monitor
	{
		private string model;

		/// <summary>
		/// Backs PNPDEviceID, despite its different name.
		/// </summary>
		private string searchresult;

		private string serialNumber;

		private string vesaManufacturer;

		/// <summary>
		/// Backs KeyManufacturer.
		/// </summary>
		private string key;

		private DateTime manufactureDate;

		private string deviceId;

		/// <summary>
		/// Model, SerialNumber, VesaManufacturer and DeviceId all start from the same StringTable
		/// entry, while PNPDEviceID and KeyManufacturer start empty. A check for "not yet filled"
		/// must therefore test the two groups differently.
		/// </summary>
		public Monitor()
		{
			model = StringTable.Get(-1130556751);
			serialNumber = StringTable.Get(-1130556751);
			vesaManufacturer = StringTable.Get(-1130556751);
			// default(DateTime) equals DateTime.MinValue, so that value here means no date was
			// set.
			manufactureDate = default(DateTime);
			deviceId = StringTable.Get(-1130556751);
			searchresult = string.Empty;
			key = string.Empty;
		}

		public string Model
		{
			get
			{
				return model;
			}
			set
			{
				model = value;
			}
		}

		public string PNPDEviceID
		{
			get
			{
				return searchresult;
			}
			set
			{
				searchresult = value;
			}
		}

		public string SerialNumber
		{
			get
			{
				return serialNumber;
			}
			set
			{
				serialNumber = value;
			}
		}

		public string VesaManufacturer
		{
			get
			{
				return vesaManufacturer;
			}
			set
			{
				vesaManufacturer = value;
			}
		}

		public string KeyManufacturer
		{
			get
			{
				return key;
			}
			set
			{
				key = value;
			}
		}

		public DateTime ManufactureDate
		{
			get
			{
				return manufactureDate;
			}
			set
			{
				manufactureDate = value;
			}
		}

		public string DeviceId
		{
			get
			{
				return deviceId;
			}
			set
			{
				deviceId = value;
			}
		}
	}
}
