/*
 * Holds one managed device's attributes as a mutable record: strings, flags, timestamps and
 * numbers, plus references to the small identifier classes LocationGroupId, UserId, PlatformId,
 * ModelId, DeviceMcc, EasIds and VMwareWorkspaceOneUemIdDto. Every property reads and writes only
 * its own backing field, with no validation, conversion or cross-field check, so the next read
 * returns exactly what a caller assigned. VMwareWorkspaceOneUemDeviceDto carries instances either
 * in its Devices list or in its single Device property. The constructor sets nothing, so reference
 * fields start null, bools false, numbers zero and DateTime fields default(DateTime).
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class Device
    {
        /// <summary>
        /// EasIds is a class with no members, kept apart from the string _easId below; setting one
        /// never changes the other.
        /// </summary>
        private EasIds _easIds;
        /// <summary>
        /// Identifier strings such as _udid, _serialNumber, _macAddress and _imei stay null until
        /// assigned, and nothing here checks their format or that they agree with each other.
        /// </summary>
        private string _udid;
        private string _serialNumber;
        private string _macAddress;
        private string _imei;
        private string _easId;
        private string _assetNumber;
        private string _deviceFriendlyName;
        /// <summary>
        /// _locationGroupId is an object with its own Id, Uuid and Name, while _locationGroupName
        /// is a separate string; they are not kept in step, so setting one leaves the other
        /// unchanged.
        /// </summary>
        private LocationGroupId _locationGroupId;
        private string _locationGroupName;
        /// <summary>
        /// UserId carries its own Name, which is independent of _userName and _userEmailAddress; a
        /// device can hold a UserId whose Name differs from UserName.
        /// </summary>
        private UserId _userId;
        private string _userName;
        private string _userEmailAddress;
        private string _ownership;
        /// <summary>
        /// The same split applies to _platformId beside the _platform string and to _modelId beside
        /// the _model string: each object has a Name that is not synchronized with the plain
        /// string.
        /// </summary>
        private PlatformId _platformId;
        private string _platform;
        private ModelId _modelId;
        private string _model;
        private string _operatingSystem;
        private string _phoneNumber;
        /// <summary>
        /// DateTime is a value type, so an unset _lastSeen reads as DateTime.MinValue with
        /// DateTimeKind.Unspecified rather than null; a caller cannot tell an unset time from one
        /// explicitly set to that value.
        /// </summary>
        private System.DateTime _lastSeen;
        /// <summary>
        /// Enrollment and compliance status are free-form strings, while _compromisedStatus below
        /// is a bool.
        /// </summary>
        private string _enrollmentStatus;
        private string _complianceStatus;
        /// <summary>
        /// An unset _compromisedStatus reads as false, the same as an explicit false.
        /// </summary>
        private bool _compromisedStatus;
        /// <summary>
        /// These three timestamps follow the same rule as _lastSeen: each reads as
        /// DateTime.MinValue until assigned.
        /// </summary>
        private System.DateTime _lastEnrolledOn;
        private System.DateTime _lastComplianceCheckOn;
        private System.DateTime _lastCompromisedCheckOn;
        private bool _isSupervised;
        /// <summary>
        /// _deviceMCC is null until assigned, so reading DeviceMCC.SIMMCC on a device without one
        /// throws a NullReferenceException.
        /// </summary>
        private DeviceMcc _deviceMCC;
        /// <summary>
        /// _virtualMemory is an int, capped at 2,147,483,647, while the physical memory fields
        /// below are long.
        /// </summary>
        private int _virtualMemory;
        private bool _isDeviceDNDEnabled;
        private bool _isDeviceLocatorEnabled;
        private bool _isCloudBackupEnabled;
        private bool _isActivationLockEnabled;
        private bool _isNetworkTethered;
        /// <summary>
        /// _batteryLevel is stored as a string, and nothing here parses it into a number.
        /// </summary>
        private string _batteryLevel;
        private bool _isRoaming;
        private bool _systemIntegrityProtectionEnabled;
        /// <summary>
        /// _processorArchitecture is stored as a bare int; no meaning is attached to its values
        /// here.
        /// </summary>
        private int _processorArchitecture;
        /// <summary>
        /// Total and available physical memory are independent longs; nothing ensures that
        /// available is not greater than total.
        /// </summary>
        private long _totalPhysicalMemory;
        private long _availablePhysicalMemory;
        /// <summary>
        /// _id wraps an int inside VMwareWorkspaceOneUemIdDto and is null until set, so Id.Value
        /// needs a null check first; _uuid is a separate string that is not derived from it.
        /// </summary>
        private VMwareWorkspaceOneUemIdDto _id;
        private string _uuid;

        public Device()
        {
        }

        public EasIds EasIds
        {
            get
            {
                return this._easIds;
            }
            set
            {
                this._easIds = value;
            }
        }

        public string Udid
        {
            get
            {
                return this._udid;
            }
            set
            {
                this._udid = value;
            }
        }

        public string SerialNumber
        {
            get
            {
                return this._serialNumber;
            }
            set
            {
                this._serialNumber = value;
            }
        }

        public string MacAddress
        {
            get
            {
                return this._macAddress;
            }
            set
            {
                this._macAddress = value;
            }
        }

        public string Imei
        {
            get
            {
                return this._imei;
            }
            set
            {
                this._imei = value;
            }
        }

        public string EasId
        {
            get
            {
                return this._easId;
            }
            set
            {
                this._easId = value;
            }
        }

        public string AssetNumber
        {
            get
            {
                return this._assetNumber;
            }
            set
            {
                this._assetNumber = value;
            }
        }

        public string DeviceFriendlyName
        {
            get
            {
                return this._deviceFriendlyName;
            }
            set
            {
                this._deviceFriendlyName = value;
            }
        }

        /// <summary>
        /// The getter returns the stored reference, so changing Name on the returned
        /// LocationGroupId also changes what this device reports.
        /// </summary>
        public LocationGroupId LocationGroupId
        {
            get
            {
                return this._locationGroupId;
            }
            set
            {
                this._locationGroupId = value;
            }
        }

        public string LocationGroupName
        {
            get
            {
                return this._locationGroupName;
            }
            set
            {
                this._locationGroupName = value;
            }
        }

        public UserId UserId
        {
            get
            {
                return this._userId;
            }
            set
            {
                this._userId = value;
            }
        }

        public string UserName
        {
            get
            {
                return this._userName;
            }
            set
            {
                this._userName = value;
            }
        }

        public string UserEmailAddress
        {
            get
            {
                return this._userEmailAddress;
            }
            set
            {
                this._userEmailAddress = value;
            }
        }

        public string Ownership
        {
            get
            {
                return this._ownership;
            }
            set
            {
                this._ownership = value;
            }
        }

        public PlatformId PlatformId
        {
            get
            {
                return this._platformId;
            }
            set
            {
                this._platformId = value;
            }
        }

        public string Platform
        {
            get
            {
                return this._platform;
            }
            set
            {
                this._platform = value;
            }
        }

        public ModelId ModelId
        {
            get
            {
                return this._modelId;
            }
            set
            {
                this._modelId = value;
            }
        }

        public string Model
        {
            get
            {
                return this._model;
            }
            set
            {
                this._model = value;
            }
        }

        public string OperatingSystem
        {
            get
            {
                return this._operatingSystem;
            }
            set
            {
                this._operatingSystem = value;
            }
        }

        public string PhoneNumber
        {
            get
            {
                return this._phoneNumber;
            }
            set
            {
                this._phoneNumber = value;
            }
        }

        /// <summary>
        /// The getter returns a copy of the DateTime value; changing that copy does not affect the
        /// device.
        /// </summary>
        public System.DateTime LastSeen
        {
            get
            {
                return this._lastSeen;
            }
            set
            {
                this._lastSeen = value;
            }
        }

        public string EnrollmentStatus
        {
            get
            {
                return this._enrollmentStatus;
            }
            set
            {
                this._enrollmentStatus = value;
            }
        }

        public string ComplianceStatus
        {
            get
            {
                return this._complianceStatus;
            }
            set
            {
                this._complianceStatus = value;
            }
        }

        public bool CompromisedStatus
        {
            get
            {
                return this._compromisedStatus;
            }
            set
            {
                this._compromisedStatus = value;
            }
        }

        public System.DateTime LastEnrolledOn
        {
            get
            {
                return this._lastEnrolledOn;
            }
            set
            {
                this._lastEnrolledOn = value;
            }
        }

        public System.DateTime LastComplianceCheckOn
        {
            get
            {
                return this._lastComplianceCheckOn;
            }
            set
            {
                this._lastComplianceCheckOn = value;
            }
        }

        public System.DateTime LastCompromisedCheckOn
        {
            get
            {
                return this._lastCompromisedCheckOn;
            }
            set
            {
                this._lastCompromisedCheckOn = value;
            }
        }

        public bool IsSupervised
        {
            get
            {
                return this._isSupervised;
            }
            set
            {
                this._isSupervised = value;
            }
        }

        /// <summary>
        /// The getter returns the stored DeviceMcc reference, which may be null.
        /// </summary>
        public DeviceMcc DeviceMCC
        {
            get
            {
                return this._deviceMCC;
            }
            set
            {
                this._deviceMCC = value;
            }
        }

        public int VirtualMemory
        {
            get
            {
                return this._virtualMemory;
            }
            set
            {
                this._virtualMemory = value;
            }
        }

        public bool IsDeviceDNDEnabled
        {
            get
            {
                return this._isDeviceDNDEnabled;
            }
            set
            {
                this._isDeviceDNDEnabled = value;
            }
        }

        public bool IsDeviceLocatorEnabled
        {
            get
            {
                return this._isDeviceLocatorEnabled;
            }
            set
            {
                this._isDeviceLocatorEnabled = value;
            }
        }

        public bool IsCloudBackupEnabled
        {
            get
            {
                return this._isCloudBackupEnabled;
            }
            set
            {
                this._isCloudBackupEnabled = value;
            }
        }

        public bool IsActivationLockEnabled
        {
            get
            {
                return this._isActivationLockEnabled;
            }
            set
            {
                this._isActivationLockEnabled = value;
            }
        }

        public bool IsNetworkTethered
        {
            get
            {
                return this._isNetworkTethered;
            }
            set
            {
                this._isNetworkTethered = value;
            }
        }

        public string BatteryLevel
        {
            get
            {
                return this._batteryLevel;
            }
            set
            {
                this._batteryLevel = value;
            }
        }

        public bool IsRoaming
        {
            get
            {
                return this._isRoaming;
            }
            set
            {
                this._isRoaming = value;
            }
        }

        public bool SystemIntegrityProtectionEnabled
        {
            get
            {
                return this._systemIntegrityProtectionEnabled;
            }
            set
            {
                this._systemIntegrityProtectionEnabled = value;
            }
        }

        public int ProcessorArchitecture
        {
            get
            {
                return this._processorArchitecture;
            }
            set
            {
                this._processorArchitecture = value;
            }
        }

        public long TotalPhysicalMemory
        {
            get
            {
                return this._totalPhysicalMemory;
            }
            set
            {
                this._totalPhysicalMemory = value;
            }
        }

        public long AvailablePhysicalMemory
        {
            get
            {
                return this._availablePhysicalMemory;
            }
            set
            {
                this._availablePhysicalMemory = value;
            }
        }

        /// <summary>
        /// Id returns the stored wrapper itself; setting Id.Value through it changes this device's
        /// id in place.
        /// </summary>
        public VMwareWorkspaceOneUemIdDto Id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        public string Uuid
        {
            get
            {
                return this._uuid;
            }
            set
            {
                this._uuid = value;
            }
        }
    }
}
