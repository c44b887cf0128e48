/*
 * Describes one application entry found on a device: name, version and build strings, a numeric
 * status, a size, an identifier, a type and a managed flag. VMwareWorkspaceOneUemApplicationDto
 * carries lists of these in DeviceApps. Each property passes its value straight through to its
 * backing field with no checks.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class DeviceApp
    {
        private string _applicationName;
        private string _version;
        /// <summary>
        /// Version and build version are separate strings; neither is compared with or derived from
        /// the other.
        /// </summary>
        private string _buildVersion;
        /// <summary>
        /// _status is an int that reads 0 when unset; this class defines no meaning for its values.
        /// </summary>
        private int _status;
        /// <summary>
        /// _size is a string, so no unit conversion or arithmetic happens here.
        /// </summary>
        private string _size;
        private string _applicationIdentifier;
        private string _type;
        /// <summary>
        /// _isManaged reads false until assigned.
        /// </summary>
        private bool _isManaged;

        public DeviceApp()
        {
        }

        public string ApplicationName
        {
            get
            {
                return this._applicationName;
            }
            set
            {
                this._applicationName = value;
            }
        }

        public string Version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }

        public string BuildVersion
        {
            get
            {
                return this._buildVersion;
            }
            set
            {
                this._buildVersion = value;
            }
        }

        public int Status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        public string Size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
            }
        }

        public string ApplicationIdentifier
        {
            get
            {
                return this._applicationIdentifier;
            }
            set
            {
                this._applicationIdentifier = value;
            }
        }

        public string Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        public bool IsManaged
        {
            get
            {
                return this._isManaged;
            }
            set
            {
                this._isManaged = value;
            }
        }
    }
}
