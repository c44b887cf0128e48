/*
 * Mutable implementation of IConfigSettings that adds ModeDebug and ScanEnabled, which code
 * holding only the interface cannot reach. Every list field starts as an empty list, so a new
 * instance can be enumerated without null checks, but the setters store whatever they are given,
 * null included. No property validates its value.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain;
using Newtonsoft.Json;

namespace Ralvorix.Echo.Server.Domain.Model {
    public class ConfigSettings : IConfigSettings {
        private Guid _agentKey;
        private bool _modeDebug;
        private bool _scanEnabled;
        private int _retrySendAttempts;
        private int _retrySendTime;
        private string _lsAgentVersion;

        /// <summary>
        /// The field initializers, not the empty constructor, supply all starting values.
        /// </summary>
        private List<string> _urlList = new List<string>();
        private List<ScannedItemInterval> _scannedItemIntervals = new List<ScannedItemInterval>();
        /// <summary>
        /// With MinValue as the start, any real timestamp compares as later than an instance that
        /// has never been changed.
        /// </summary>
        private DateTime _lastChanged = DateTime.MinValue;


        private List<ScanRegistry> _registryList = new List<ScanRegistry>();
        private List<ScanFile> _fileList = new List<ScanFile>();
        private List<LinuxFileScanning> _linuxFileScanningPaths = new List<LinuxFileScanning>();
        private List<ScanSerials> _serialsList = new List<ScanSerials>();
        private List<Trigger> _triggersList = new List<Trigger>();

        public ConfigSettings() {
        }

        public Guid AgentKey {
            get => _agentKey;
            set => _agentKey = value;
        }

        /// <summary>
        /// ModeDebug is not declared on IConfigSettings, and neither is ScanEnabled.
        /// </summary>
        public bool ModeDebug {
            get => _modeDebug;
            set => _modeDebug = value;
        }

        public bool ScanEnabled {
            get => _scanEnabled;
            set => _scanEnabled = value;
        }

        /// <summary>
        /// The setter keeps the caller's list reference rather than a copy, so later changes to
        /// that list show through here; the same holds for every list property below.
        /// </summary>
        public List<string> UrlList {
            get => _urlList;
            set => _urlList = value;
        }


        public List<ScannedItemInterval> ScannedItemIntervals {
            get => _scannedItemIntervals;
            set => _scannedItemIntervals = value;
        }

        /// <summary>
        /// The value is stored as given with no range check, so zero or negative values pass
        /// through; RetrySendTime below behaves the same way.
        /// </summary>
        public int RetrySendAttempts {
            get => _retrySendAttempts;
            set => _retrySendAttempts = value;
        }

        public int RetrySendTime {
            get => _retrySendTime;
            set => _retrySendTime = value;
        }

        public string LsAgentVersion {
            get => _lsAgentVersion;
            set => _lsAgentVersion = value;
        }

        public DateTime LastChanged {
            get => _lastChanged;
            set => _lastChanged = value;
        }


        public List<ScanRegistry> RegistryList {
            get => _registryList;
            set => _registryList = value;
        }

        public List<ScanFile> FileList {
            get => _fileList;
            set => _fileList = value;
        }

        public List<LinuxFileScanning> LinuxFileScanningPaths {
            get => _linuxFileScanningPaths;
            set => _linuxFileScanningPaths = value;
        }

        public List<ScanSerials> SerialsList {
            get => _serialsList;
            set => _serialsList = value;
        }

        public List<Trigger> TriggersList {
            get => _triggersList;
            set => _triggersList = value;
        }
    }
}
