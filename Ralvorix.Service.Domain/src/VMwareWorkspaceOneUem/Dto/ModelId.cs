/*
 * Pairs a VMwareWorkspaceOneUemIdDto with a Name string for Device.ModelId; unlike LocationGroupId
 * and UserId, it has no Uuid. Both fields are null until set.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class ModelId
    {
        private VMwareWorkspaceOneUemIdDto _id;
        private string _name;

        public ModelId()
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
