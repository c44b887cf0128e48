using System;

namespace Ralvorix.Service.Domain.Warranty
{
	/// <summary>
	/// Warranty vendor API credential row; Key and Secret default to empty so they are never null
	/// before a value is stored.
	/// </summary>
	public class WarrantyApiKey
	{
		/// <summary>
		/// Parameterless constructor leaves the property initializers as the only defaults:
		/// Requests 0, ScanInterval 50, Error false, Fallback true.
		/// </summary>
		public WarrantyApiKey()
		{

		}

		/// <summary>
		/// Auto increment primary key
		/// </summary>
		public int WarrantyApiKeyId { get; set; }

		/// <summary>
		/// Vendore api
		/// </summary>
		public string Type { get; set; }

		/// <summary>
		/// Encrypted key
		/// </summary>
		public string Key { get; set; } = string.Empty;

		/// <summary>
		/// Encrpyted secret
		/// </summary>
		public string Secret { get; set; } = string.Empty;

		/// <summary>
		/// Sum of the ascii value of the key after removing special chars
		/// </summary>
		public int? KeyHash { get; set; }

		/// <summary>
		/// Sum of the ascii value of the key after removing special chars
		/// </summary>
		public int? SecretHash { get; set; }

		/// <summary>
		/// Number of request send to the vendor api after loading the key from database
		/// </summary>
		public int? Requests { get; set; } = 0;

		/// <summary>
		/// Next time a scan for this key should be started
		/// </summary>
		public int? ScanInterval { get; set; } = 50;

		/// <summary>
		/// Is quote limit reached
		/// </summary>
		public bool? Triggered { get; set; }

		/// <summary>
		/// Status of quote limit
		/// </summary>
		public string Status { get; set; }

		/// <summary>
		/// Is an error occured while check key quote
		/// </summary>
		public bool? Error { get; set; } = false;

		/// <summary>
		/// Last time the status checked
		/// </summary>
		public DateTime? LastChanged { get; set; }

		/// <summary>
		/// Is scheduler used as a fallback if api doesn't supports quote check
		/// </summary>
		public bool Fallback { get; set; } = true;

		/// <summary>
		/// Last time the application started a vendor scan with this key
		/// </summary>
		public DateTime? LastScan { get; set; }

		/// <summary>
		/// Id of the schedule used for the last scan with this key
		/// </summary>
		public int? ScheduleId { get; set; }
	}
}
