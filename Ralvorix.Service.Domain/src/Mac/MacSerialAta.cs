/*
 * Models a serial ATA controller as a named entry with vendor, product, link speed and description
 * text, owning a list of drive items that each own a list of volumes. All scalar values are
 * strings stored exactly as assigned, with no parsing, trimming or range checks, so numeric values
 * such as queue depth or rotational rate arrive as text for callers to interpret. Unset strings
 * read as null, while the Items and Volumes lists begin empty, so code filling in a scan can add
 * entries directly without creating the lists first.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Mac
{
    public class MacSerialAta
    {
        private string _name;
        private string _vendor;
        private string _product;
        /// <summary>
        /// NegotiatedLinkSpeed and LinkSpeed are independent strings. Nothing here checks or
        /// compares them, so any relation between the two must be worked out by the reader after
        /// parsing.
        /// </summary>
        private string _negotiatedLinkSpeed;
        private string _linkSpeed;
        private string _description;
        /// <summary>
        /// Items on a controller start empty, but because this is a public field, callers can
        /// reassign it, including to null.
        /// </summary>
        public List<MacSerialAtaItem> Items = new List<MacSerialAtaItem>();
        public MacSerialAta() { }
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
        public string Vendor
        {
            get
            {
                return _vendor;
            }
            set
            {
                _vendor = value;
            }
        }
        public string Product
        {
            get
            {
                return _product;
            }
            set
            {
                _product = value;
            }
        }
        public string NegotiatedLinkSpeed
        {
            get
            {
                return _negotiatedLinkSpeed;
            }
            set
            {
                _negotiatedLinkSpeed = value;
            }
        }
        public string LinkSpeed
        {
            get
            {
                return _linkSpeed;
            }
            set
            {
                _linkSpeed = value;
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }
    }

    /// <summary>
    /// Describes one drive on a serial ATA controller. It carries the same core drive values as
    /// MacParallelAtaItem, plus queueing, power, partition map and medium details, all as text.
    /// </summary>
    public class MacSerialAtaItem
    {
        private string _name;
        private string _detachableDrive;
        private string _deviceModel;
        private string _deviceRevision;
        private string _deviceSerial;
        private string _asyncNotification;
        private string _ncq;
        private string _ncqDepth;
        private string _powerOff;
        private string _capacity;
        private string _partitionMapType;
        private string _removableMedia;
        private string _bsdName;
        private string _smartStatus;
        private string _mediumType;
        private string _rotationalRate;
        /// <summary>
        /// Holds the volumes on this drive. The list starts empty, but it is public and can be
        /// reassigned, so readers should allow for null if any caller replaces it.
        /// </summary>
        public List<MacVolume> Volumes = new List<MacVolume>();
        public MacSerialAtaItem() { }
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
        public string AsyncNotification
        {
            get
            {
                return _asyncNotification;
            }
            set
            {
                _asyncNotification = value;
            }
        }
        public string NCQ
        {
            get
            {
                return _ncq;
            }
            set
            {
                _ncq = value;
            }
        }
        /// <summary>
        /// NCQDepth is text, so a numeric check needs parsing first. For example,
        /// int.TryParse("32", out d) gives 32, while a null or empty value makes TryParse return
        /// false.
        /// </summary>
        public string NCQDepth
        {
            get
            {
                return _ncqDepth;
            }
            set
            {
                _ncqDepth = value;
            }
        }
        public string PowerOff
        {
            get
            {
                return _powerOff;
            }
            set
            {
                _powerOff = value;
            }
        }
        /// <summary>
        /// Capacity is a raw string, so a total across drives requires each value to be parsed
        /// first.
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
        public string PartitionMapType
        {
            get
            {
                return _partitionMapType;
            }
            set
            {
                _partitionMapType = value;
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
        public string MediumType
        {
            get
            {
                return _mediumType;
            }
            set
            {
                _mediumType = value;
            }
        }
        /// <summary>
        /// RotationalRate is also text, so parse it before comparing. A string comparison ranks
        /// "5400" above "10000" because '5' sorts after '1'.
        /// </summary>
        public string RotationalRate
        {
            get
            {
                return _rotationalRate;
            }
            set
            {
                _rotationalRate = value;
            }
        }
    }
}
