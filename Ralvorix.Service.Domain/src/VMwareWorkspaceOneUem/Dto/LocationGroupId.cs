/*
 * Carries a location group's id wrapper, its Uuid string and its Name for use by
 * Device.LocationGroupId. All three fields start null, and the properties store and return values
 * unchanged.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class LocationGroupId
    {
        /// <summary>
        /// Id wraps an int Value inside VMwareWorkspaceOneUemIdDto, so a caller reading Id.Value
        /// needs Id to be assigned first.
        /// </summary>
        private VMwareWorkspaceOneUemIdDto _id;
        private string _uuid;
        private string _name;

        public LocationGroupId()
        {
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
    }
}
