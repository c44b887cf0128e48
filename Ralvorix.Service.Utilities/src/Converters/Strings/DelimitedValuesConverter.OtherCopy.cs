/*
 * Applies an inner string converter to each piece of a delimited string and joins the converted
 * pieces back together with the same delimiter.
 */
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.Converters.Strings
{
    public class DelimitedValuesConverter : IConverter<string>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly char _delimiter;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IConverter<string, string> _converter;

        public DelimitedValuesConverter(char delimiter, IConverter<string> converter)
            : this(delimiter, (IConverter<string, string>)converter) { }

        public DelimitedValuesConverter(char delimiter, IConverter<string, string> converter)
        {
            _delimiter = delimiter;
            _converter = converter;
        }

        public string Convert(string s)
        {
            // A null input is returned as null without reaching the inner converter.
            if (s == null)
            {
                return null;
            }

            // Split keeps empty entries, so "a,,b" sends three pieces, the middle one empty, to
            // the inner converter, and the output keeps the same number of delimiters.
            var values = s.Split(_delimiter);
            for (var i = 0; i < values.Length; i++)
            {
                values[i] = _converter.Convert(values[i]);
            }

            return string.Join(_delimiter.ToString(), values);
        }
    }
}
