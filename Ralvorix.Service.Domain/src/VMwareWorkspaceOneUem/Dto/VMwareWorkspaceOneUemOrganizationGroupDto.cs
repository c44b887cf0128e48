/*
 * Describes one organization group: its name, group id, type, country, locale, creation text and
 * level, plus user, admin and device figures, an id wrapper and a Uuid. It appears in
 * VMwareWorkspaceOneUemDto.OrganizationGroups and in
 * VMwareWorkspaceOneUemOrganizationGroupSearchDto.LocationGroups. Every property stores and
 * returns its value without checks or conversion, so the reference fields start null and LgLevel
 * starts 0.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class VMwareWorkspaceOneUemOrganizationGroupDto
    {
        private string _name;
        /// <summary>
        /// _groupId is a string that is separate from _id, an int wrapper; the two identifiers are
        /// not linked, and setting one does not change the other.
        /// </summary>
        private string _groupId;
        private string _locationGroupType;
        private string _country;
        private string _locale;
        /// <summary>
        /// _createdOn is a string rather than a DateTime, so no parsing or time zone handling
        /// happens here, and an unset value reads null rather than a default date.
        /// </summary>
        private string _createdOn;
        /// <summary>
        /// _lgLevel is a plain int that reads 0 until set; no range is enforced.
        /// </summary>
        private int _lgLevel;
        /// <summary>
        /// Users, Admins and Devices are stored as strings, so + on two of them concatenates, e.g.
        /// "12" + "3" gives "123", not 15; a caller has to parse them before doing arithmetic.
        /// </summary>
        private string _users;
        private string _admins;
        private string _devices;
        /// <summary>
        /// _id is null until assigned, so reading Id.Value on a group without one throws a
        /// NullReferenceException.
        /// </summary>
        private VMwareWorkspaceOneUemIdDto _id;
        private string _uuid;

        public VMwareWorkspaceOneUemOrganizationGroupDto()
        {
        }

        public string Name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        public string GroupId
        {
            get
            {
                return this._groupId;
            }
            set
            {
                this._groupId = value;
            }
        }

        public string LocationGroupType
        {
            get
            {
                return this._locationGroupType;
            }
            set
            {
                this._locationGroupType = value;
            }
        }

        public string Country
        {
            get
            {
                return this._country;
            }
            set
            {
                this._country = value;
            }
        }

        public string Locale
        {
            get
            {
                return this._locale;
            }
            set
            {
                this._locale = value;
            }
        }

        public string CreatedOn
        {
            get
            {
                return this._createdOn;
            }
            set
            {
                this._createdOn = value;
            }
        }

        public int LgLevel
        {
            get
            {
                return this._lgLevel;
            }
            set
            {
                this._lgLevel = value;
            }
        }

        public string Users
        {
            get
            {
                return this._users;
            }
            set
            {
                this._users = value;
            }
        }

        public string Admins
        {
            get
            {
                return this._admins;
            }
            set
            {
                this._admins = value;
            }
        }

        public string Devices
        {
            get
            {
                return this._devices;
            }
            set
            {
                this._devices = value;
            }
        }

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
