/*
 * Stores a device fingerprint whose payload is kept encrypted in DataInternal and exposed in plain
 * form through Data. A cached plain copy and the _isDecrypted flag keep the two properties in
 * step. Setting DataInternal clears the flag so the next Data read decrypts again, while setting
 * Data encrypts at once and marks the cache as current. Failures in either direction are logged
 * with the MAC address and are not rethrown.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Encryption;

namespace Ralvorix.Service.Domain.Recognition;

public class DeviceFingerPrint : IEntity, IFingerPrint
{
    /// <summary>
    /// One static instance is shared by every fingerprint, for both encryption and decryption.
    /// </summary>
    private static readonly DataEncryption Encryption = new();

    public DeviceFingerPrint() { }

    /// <summary>
    /// Stamps LastChanged from the injected service, whereas the parameterless constructor leaves
    /// it at DateTime.MinValue.
    /// </summary>
    public DeviceFingerPrint(IDateTimeService dateTimeService)
    {
        LastChanged = dateTimeService.GetDatabaseDateTime();
    }

    public int Id { get; set; }
    public Guid? DeviceId { get; set; }
    public string MacAddress { get; set; }
    public int Protocol { get; set; }
    public int MessageType { get; set; }

    private string _dataInternal;

    public string DataInternal
    {
        get => _dataInternal;
        set
        {
            _dataInternal = value;
            _isDecrypted = false;
        }
    }

    private string _data;
    private bool _isDecrypted;

    public string Data
    {
        get
        {
            // Decryption runs at most once per stored value. A blank or whitespace DataInternal
            // yields null without calling Decrypt, and a failed decrypt caches null, so it is not
            // retried until DataInternal is set again.
            if (!_isDecrypted)
            {
                try
                {
                    _data = string.IsNullOrWhiteSpace(_dataInternal) ? null : Encryption.Decrypt(_dataInternal);
                }
                catch (Exception expt)
                {
                    Logger.LogSection(LogSection.RECOGNITION,
                        LogLevel.VERBOSE,
                        expt,
                        "Decryption failed. MAC Address: " + MacAddress + ". Try recalculating fingerprints",
                        LoggingType.ServiceError);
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
                // A null value clears the stored form; if encryption fails, the error is logged
                // and _dataInternal keeps its previous value.
                _dataInternal = value == null ? null : Encryption.Encrypt(value);
            }
            catch (Exception expt)
            {
                Logger.LogSection(LogSection.RECOGNITION,
                    LogLevel.VERBOSE,
                    expt,
                    "Encryption failed. MAC Address: " + MacAddress + ". Try recalculating fingerprints",
                    LoggingType.ServiceError);
            }
        }
    }

    public bool IsDirty { get; set; }
    public DateTime LastChanged { get; set; }

    public string CreateLoggingMessage(string format)
    {
        // The format should contain a {0} placeholder; for example, "Saved {0}" with MacAddress
        // "AA" gives "Saved {MAC Address: AA}".
        return string.Format(format, "{MAC Address: " + MacAddress + "}");
    }
}
