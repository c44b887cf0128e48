/*
 * Keeps one configuration entry whose value exists in two linked forms: encrypted in
 * ConfigurationValueInternal and plain in ConfigurationValue. Setting either form recomputes the
 * other through one shared DataEncryption instance. A conversion failure is logged with
 * ConfigurationKey and swallowed, so the other form keeps its previous value. For that reason, the
 * key should be set before either value.
 */
using System;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Encryption;

namespace Ralvorix.Service.Domain.Configuration
{
    public class RemoteConfiguration
    {
        /// <summary>
        /// A single static instance serves every RemoteConfiguration object.
        /// </summary>
        private static readonly DataEncryption Encryption = new DataEncryption();

        public int Id { get; set; }

        public ConfigurationCategory Category { get; set; }

        public ConfigurationEnvironment Environment { get; set; }

        public string ConfigurationKey { get; set; }

        private string _configurationValueInternal;

        public string ConfigurationValueInternal
        {
            get => _configurationValueInternal;
            // Empty or whitespace-only encrypted text becomes a null plain value without calling
            // Decrypt.
            set
            {
                _configurationValueInternal = value;
                try
                {
                    _configurationValue = string.IsNullOrWhiteSpace(_configurationValueInternal)
                        ? null
                        : Encryption.Decrypt(_configurationValueInternal);
                }
                catch (Exception ex)
                {
                    Logger.Error("Error occured when decrypting the value of " + ConfigurationKey + ".", ex);
                }
            }
        }

        private string _configurationValue;

        public string ConfigurationValue
        {
            get => _configurationValue;
            // Only null is skipped here, so an empty plain string is still encrypted. The other
            // setter handles this differently, treating whitespace as null.
            set
            {
                _configurationValue = value;
                try
                {
                    _configurationValueInternal = _configurationValue == null
                        ? null
                        : Encryption.Encrypt(_configurationValue);
                }
                catch (Exception ex)
                {
                    Logger.Error("Error occured when encrypting the value of " + ConfigurationKey + ".", ex);
                }
            }
        }

        public DateTime? LastChanged { get; set; }
    }
}
