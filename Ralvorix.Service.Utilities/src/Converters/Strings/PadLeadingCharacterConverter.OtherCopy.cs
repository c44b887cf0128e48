/*
 * Left-pads a string with a fixed character until it reaches a target length.
 */
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.Converters.Strings
{
    public class PadLeadingCharacterConverter : IConverter<string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _length;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly char _character;

        public PadLeadingCharacterConverter(char character, int length)
        {
            _character = character;
            _length = length;
        }

        public string Convert(string s)
        {
            if (s == null)
            {
                return null;
            }

            // When the string is already at or over _length, padding is zero or negative and the
            // loop does nothing; it never truncates. With '0' and length 5, "42" gets three
            // prepends and becomes "00042".
            var padding = _length - s.Length;

            for (var i = 0; i < padding; i++)
            {
                s = _character + s;
            }

            return s;
        }
    }
}
