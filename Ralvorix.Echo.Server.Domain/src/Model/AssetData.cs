/*
 * Entity for one scan of an asset that keeps the scan in two forms, plaintext in Scan and
 * AES-encrypted in ScanInternal. Setting either form recomputes the other through one
 * DataEncryption instance that all AssetData objects share. Newtonsoft JSON serialization writes
 * only Scan, because ScanInternal is ignored.
 */
using System;
using System.Reflection;
using log4net;
using Newtonsoft.Json;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class AssetData : EntityBase
    {
        private static readonly ILog Logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static readonly DataEncryption Encryption = new DataEncryption();
        private byte[] _scan;
        private byte[] _scanInternal;

        public Guid AssetId { get; set; }

        public DateTime Date { get; set; }

        public byte[] Scan
        {
            get => _scan;
            set
            {
                _scan = value;
                try
                {
                    // If encryption throws, the error is logged and _scanInternal keeps its
                    // previous value, so the two forms can then disagree.
                    _scanInternal = _scan == null ? null : Encryption.Encrypt(_scan);
                }
                catch (Exception e)
                {
                    // The log shows whatever AssetId holds at the moment of the set.
                    Logger.Error($"Error encrypting data for AssetID {AssetId}. Datalength = {_scan?.Length}", e);
                }
            }
        }

        
        [JsonIgnore]
        public byte[] ScanInternal
        {
            get => _scanInternal;
            set
            {
                _scanInternal = value;
                try
                {
                    // Same rule in reverse: if decryption fails, the error is logged and _scan
                    // keeps its previous value.
                    _scan = _scanInternal == null ? null : Encryption.Decrypt(_scanInternal);
                }
                catch (Exception e)
                {
                    Logger.Error($"Error decrypting data for AssetID {AssetId}. Datalength = {_scanInternal?.Length}", e);
                }
            }
        }

        public AssetData()
        {
        }
    }
}
