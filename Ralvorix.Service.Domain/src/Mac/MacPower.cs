/*
 * Groups a Mac's power information into one object: settings split into AC and battery sections,
 * battery details with a nested model object, and a UPS value. Every leaf value is a string stored
 * as given, so numbers such as cycle count or voltage arrive as text and must be parsed by whoever
 * reads them. None of the empty constructors creates the nested objects, so Settings, Battery,
 * Battery.Model, ACPower and BatteryPower all stay null until a caller assigns them. Readers
 * should check each level before walking down.
 */
namespace Ralvorix.Service.Domain.Mac
{
    public class MacPower
    {
        private MacPowerSettings _settings;
        private MacPowerBatteryInfo _battery;
        private string _upsInstalled;
        public MacPower() { }
        public MacPowerSettings Settings
        {
            get
            {
                return _settings;
            }
            set
            {
                _settings = value;
            }
        }
        public MacPowerBatteryInfo Battery
        {
            get
            {
                return _battery;
            }
            set
            {
                _battery = value;
            }
        }
        public string UPSInstalled
        {
            get
            {
                return _upsInstalled;
            }
            set
            {
                _upsInstalled = value;
            }
        }
    }

    /// <summary>
    /// Holds battery readings, all kept as text. CurrentCapacity and MaxCapacity are separate
    /// strings, so any charge percentage has to be computed by the caller: for example, parsing
    /// "4200" and "5000" gives 4200 / 5000 = 84 percent.
    /// </summary>
    public class MacPowerBatteryInfo
    {
        private string _currentCapacity;
        private string _fullyCharged;
        private string _isCharging;
        private string _maxCapacity;
        /// <summary>
        /// CycleCount accepts any string, including empty or non-numeric text. Use int.TryParse
        /// when reading it so that bad text returns false instead of throwing.
        /// </summary>
        private string _cycleCount;
        private string _health;
        private string _installed;
        private string _currentVoltage;
        private string _currentAmperage;
        /// <summary>
        /// Model refers to a separate MacBatteryModel object and is null until it is set.
        /// </summary>
        private MacBatteryModel _model;

        public MacPowerBatteryInfo() { }

        public string CurrentCapacity
        {
            get
            {
                return _currentCapacity;
            }
            set
            {
                _currentCapacity = value;
            }
        }

        public string FullyCharged
        {
            get
            {
                return _fullyCharged;
            }
            set
            {
                _fullyCharged = value;
            }
        }

        public string IsCharging
        {
            get
            {
                return _isCharging;
            }
            set
            {
                _isCharging = value;
            }
        }

        public string MaxCapacity
        {
            get
            {
                return _maxCapacity;
            }
            set
            {
                _maxCapacity = value;
            }
        }

        public string CycleCount
        {
            get
            {
                return _cycleCount;
            }
            set
            {
                _cycleCount = value;
            }
        }

        public string Health
        {
            get
            {
                return _health;
            }
            set
            {
                _health = value;
            }
        }

        public string Installed
        {
            get
            {
                return _installed;
            }
            set
            {
                _installed = value;
            }
        }

        public string CurrentVoltage
        {
            get
            {
                return _currentVoltage;
            }
            set
            {
                _currentVoltage = value;
            }
        }

        public string CurrentAmperage
        {
            get
            {
                return _currentAmperage;
            }
            set
            {
                _currentAmperage = value;
            }
        }

        public MacBatteryModel Model
        {
            get
            {
                return _model;
            }
            set
            {
                _model = value;
            }
        }
    }

    /// <summary>
    /// Holds the AC and battery power sections side by side. The empty constructor creates neither,
    /// so both start as null.
    /// </summary>
    public class MacPowerSettings
    {
        private MacAcPower _acPower;
        private MacBatteryPower _batteryPower;
        public MacPowerSettings() { }
        public MacAcPower ACPower
        {
            get
            {
                return _acPower;
            }
            set
            {
                _acPower = value;
            }
        }
        public MacBatteryPower BatteryPower
        {
            get
            {
                return _batteryPower;
            }
            set
            {
                _batteryPower = value;
            }
        }
    }
}
