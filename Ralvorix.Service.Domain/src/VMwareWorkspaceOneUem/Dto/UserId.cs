/*
 * Holds a user's Name, id wrapper and Uuid for Device.UserId. All three fields start null, and
 * this Name is independent of Device.UserName, so the two can differ.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class UserId
    {
        private string _name;
        private VMwareWorkspaceOneUemIdDto _id;
        private string _uuid;

        public UserId()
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
