/*
 * Pairs an SMBIOS field name and a maximum length, both fixed at construction, with a settable
 * text value.
 */
namespace Ralvorix.Service.Domain.Linux
{
    public class SMBiosField
    {
        private string _Value;
        private string _BiosName;
        private int _MaxLength;

        /// <summary>
        /// The name and maximum length are set once through private setters and are read-only
        /// afterwards.
        /// </summary>
        public SMBiosField(string biosname, int maxLength)
        {
            _SetBiosName(biosname);
            _SetMaxLength(maxLength);
        }

        /// <summary>
        /// The setter stores values of any length. MaxLength is only reported, not applied here,
        /// and the property is virtual so subclasses can change that.
        /// </summary>
        public virtual string Value
        {
            get
            {
                return _Value;
            }
            set
            {
                _Value = value;
            }
        }

        public string BiosName
        {
            get
            {
                return _BiosName;
            }
        }

        private void _SetBiosName(string s)
        {
            _BiosName = s;
        }

        public int MaxLength
        {
            get
            {
                return _MaxLength;
            }
        }

        private void _SetMaxLength(int s)
        {
            _MaxLength = s;
        }

        /// <summary>
        /// Returns Value, which may be null.
        /// </summary>
        public override string ToString()
        {
            return Value;
        }
    }
}
