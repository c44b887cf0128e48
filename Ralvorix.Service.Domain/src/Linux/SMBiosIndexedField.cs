using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Linux
{
    /// <summary>
    /// A BIOS field whose raw value is translated through a map; a value the map does not hold
    /// becomes the default.
    /// </summary>
    public class SMBiosIndexedField : SMBiosField
    {
        private readonly Dictionary<string, string> _values;
        private readonly string _defaultValue;

        public SMBiosIndexedField(string biosname, Dictionary<string, string> values, string defaultValue)
            : base(biosname, 0)
        {
            _values = values;
            _defaultValue = defaultValue;
        }

        public override string Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value != null && _values.TryGetValue(value, out var translated) ? translated : _defaultValue;
            }
        }
    }
}
