/*
 * Wraps a single int Value. When unset it reads 0, so a zero id cannot be told apart from one that
 * was never assigned.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class VMwareWorkspaceOneUemIdDto
    {
        private int _value;

        public VMwareWorkspaceOneUemIdDto()
        {
        }

        public int Value
        {
            get
            {
                return this._value;
            }
            set
            {
                this._value = value;
            }
        }
    }
}
