/*
 * Pairs two strings, SIMMCC and CurrentMCC, each stored and returned unchanged and null until set.
 * Device refers to one through its DeviceMCC property.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class DeviceMcc
    {
        private string _simmcc;
        private string _currentmcc;

        public DeviceMcc()
        {
        }

        public string SIMMCC
        {
            get
            {
                return this._simmcc;
            }
            set
            {
                this._simmcc = value;
            }
        }

        public string CurrentMCC
        {
            get
            {
                return this._currentmcc;
            }
            set
            {
                this._currentmcc = value;
            }
        }
    }
}
