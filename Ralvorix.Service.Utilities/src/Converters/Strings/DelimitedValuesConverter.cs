using System;

namespace Ralvorix.Service.Utilities.Converters.Strings
{
    /// <summary>
    /// Applies a different converter to each substring in a delimited string.
    /// For, example, a delimited converter with an underlying <see cref="PadLeadingCharacterConverter"/>,
    /// you can ensure all fragments have a prefix of four characters.
    /// </summary>
    public class DelimitedValuesConverter : IConverter<string>, IConverter<string, string>
    {
        private readonly char delimiter;
        private readonly IConverter<string, string> converter;

        /// <summary>
        /// Initializes a new instance of the <see cref="DelimitedValuesConverter" /> class.
        /// </summary>
        /// <param name="delimiter">The delimiter.</param>
        /// <param name="converter">The converter.</param>
        public DelimitedValuesConverter(char delimiter, IConverter<string> converter) : this(delimiter, (IConverter<string,string>)converter)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DelimitedValuesConverter" /> class.
        /// </summary>
        /// <param name="delimiter">The delimiter.</param>
        /// <param name="converter">The converter.</param>
        public DelimitedValuesConverter(char delimiter, IConverter<string,string> converter)
        {
            this.delimiter = delimiter;
            this.converter = converter;
        }

        /// <summary>
        /// Converts the specified string.
        /// </summary>
        /// <param name="s">The value to convert.</param>
        /// <returns>The converted value.</returns>
        public string Convert(string s)
        {
            // Null input gives null. An empty string becomes one empty segment and is still passed
            // to the converter.
            if(s == null) return null;
            var segments = s.Split(delimiter);
            // The converter is applied to each segment. Example: with padding '0' to 3, "1.22"
            // becomes "001.022".
            for (var i = 0; i < segments.Length; i++) segments[i] = converter.Convert(segments[i]);
            return string.Join(delimiter.ToString(), segments);
        }
    }
}
