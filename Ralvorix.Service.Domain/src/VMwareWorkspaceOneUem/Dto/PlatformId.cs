/*
 * Pairs a VMwareWorkspaceOneUemIdDto with a Name string for Device.PlatformId; both fields are
 * null until set, and the Name here is not tied to Device.Platform.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class PlatformId
    {
        private VMwareWorkspaceOneUemIdDto _id;
        private string _name;

        public PlatformId()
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
