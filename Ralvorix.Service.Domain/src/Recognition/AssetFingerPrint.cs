/*
 * Keeps an asset's fingerprint data encrypted in DataInternal and exposes the plaintext through
 * Data. The _isDecrypted flag keeps the two in step: setting DataInternal marks the cached
 * plaintext stale, the next Data read decrypts once and caches it, and setting Data caches the
 * plaintext and re-encrypts it at once.
 */
using System;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Encryption;
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Domain.Recognition
{
	public class AssetFingerPrint : IEntity, IFingerPrint
	{
		public AssetFingerPrint() { }

		public AssetFingerPrint(IDateTimeService dateTimeService)
		{
			LastChanged = dateTimeService.GetDatabaseDateTime();
		}

		public int Id { get; set; }
		public int AssetId { get; set; }
		public string MacAddress { get; set; }
		public int Protocol { get; set; }
		public int MessageType { get; set; }

		private bool _isDecrypted;

		private string _dataInternal;
		public string DataInternal
		{
			get
			{
				return _dataInternal;
			}
			set
			{
				_dataInternal = value;
				// A new cipher text forces the next Data read to decrypt again.
				_isDecrypted = false;
			}
		}

		private readonly static DataEncryption Encryption = new DataEncryption();


		private string _data;
		public string Data
		{
			get
			{
				if (!_isDecrypted)
				{
					try
					{
						// Blank or whitespace cipher text reads as null without calling Decrypt.
						_data = string.IsNullOrWhiteSpace(_dataInternal) ? null : Encryption.Decrypt(_dataInternal);
					}
					catch(Exception ex)
					{
						Logger.LogSection(LogSection.FingerPrintService, LogLevel.Warn, ex, "Decryption of the data for FingerPrint with macaddress " + MacAddress + " failed", LoggingType.FileSystem);
						// A failed decryption returns null, and the flag set below keeps it from
						// being retried until DataInternal changes.
						_data = null;
					}
					

					_isDecrypted = true;
				}

				return _data;
			}

			set
			{
				_data = value;
				_isDecrypted = true;
				try
				{
					_dataInternal = value == null ? null : Encryption.Encrypt(value); 
				}
				catch(Exception ex)
				{
					// On failure, _dataInternal keeps its previous value while _data already holds
					// the new plaintext.
					Logger.LogSection(LogSection.FingerPrintService, LogLevel.Warn, ex, "Encryption of the data for FingerPrint with macaddress " + MacAddress + " failed", LoggingType.FileSystem);
				}
			}
		}

		public bool IsDirty { get; set; }
		public DateTime LastChanged { get; set; }

		public string CreateLoggingMessage(string format)
		{
			// Puts the asset id into the {0} placeholder, e.g. format "Saved {0}" with AssetId 7
			// gives "Saved assetId -> 7".
			return string.Format(format, "assetId -> " + AssetId);
		}
	}
}
