/*
 * Models a parallel ATA bus as a named container of drive items, and each item carries its own
 * list of volumes. Every scalar value is kept as a raw string with no parsing or checking, so
 * callers must convert the text themselves and may find null where nothing was set. The lists
 * start empty rather than null, so a freshly built object can be filled with Add calls straight
 * away.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Mac
{
    public class MacParallelAta
    {
        private string _name;
        /// <summary>
        /// This is a public field rather than a property, so a caller can replace the list itself,
        /// including with null; the initial empty list only holds until that happens.
        /// </summary>
        public List<MacParallelAtaItem> Items = new List<MacParallelAtaItem>();
        public MacParallelAta() { }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
    }

    /// <summary>
    /// Describes one drive on the bus. Its setters store whatever string arrives, so an empty or
    /// null DeviceSerial is kept as is.
    /// </summary>
    public class MacParallelAtaItem
    {
        private string _name;
        private string _detachableDrive;
        private string _deviceModel;
        private string _deviceRevision;
        private string _deviceSerial;
        private string _protocol;
        private string _socketType;
        private string _unitNumber;
        private string _bsdName;
        private string _removableMedia;
        private string _os9Drivers;
        private string _smartStatus;
        /// <summary>
        /// Holds the volumes found on this drive. Like Items, it is a public field that starts as
        /// an empty list and can be reassigned by callers.
        /// </summary>
        public List<MacVolume> Volumes = new List<MacVolume>();
        private string _capacity;
        public MacParallelAtaItem() { }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        public string DetachableDrive
        {
            get
            {
                return _detachableDrive;
            }
            set
            {
                _detachableDrive = value;
            }
        }
        public string DeviceModel
        {
            get
            {
                return _deviceModel;
            }
            set
            {
                _deviceModel = value;
            }
        }
        public string DeviceRevision
        {
            get
            {
                return _deviceRevision;
            }
            set
            {
                _deviceRevision = value;
            }
        }
        public string DeviceSerial
        {
            get
            {
                return _deviceSerial;
            }
            set
            {
                _deviceSerial = value;
            }
        }
        public string Protocol
        {
            get
            {
                return _protocol;
            }
            set
            {
                _protocol = value;
            }
        }
        public string SocketType
        {
            get
            {
                return _socketType;
            }
            set
            {
                _socketType = value;
            }
        }
        public string UnitNumber
        {
            get
            {
                return _unitNumber;
            }
            set
            {
                _unitNumber = value;
            }
        }
        /// <summary>
        /// BSDName is stored verbatim, and nothing here links it to the Volumes entries, so
        /// matching a drive to its volumes by this name is left to the caller.
        /// </summary>
        public string BSDName
        {
            get
            {
                return _bsdName;
            }
            set
            {
                _bsdName = value;
            }
        }
        public string RemovableMedia
        {
            get
            {
                return _removableMedia;
            }
            set
            {
                _removableMedia = value;
            }
        }
        public string OS9Drivers
        {
            get
            {
                return _os9Drivers;
            }
            set
            {
                _os9Drivers = value;
            }
        }
        public string SmartStatus
        {
            get
            {
                return _smartStatus;
            }
            set
            {
                _smartStatus = value;
            }
        }
        /// <summary>
        /// Capacity is kept as text, so sorting or adding capacities needs the caller to parse the
        /// string first. A plain string comparison would order "9" after "10".
        /// </summary>
        public string Capacity
        {
            get
            {
                return _capacity;
            }
            set
            {
                _capacity = value;
            }
        }
    }
}
