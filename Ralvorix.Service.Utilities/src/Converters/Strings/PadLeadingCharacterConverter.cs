using System;

namespace Ralvorix.Service.Utilities.Converters.Strings
{
    /// <summary>
    /// Converts a string by adding leading characters untill the string reaches it's minimum length.
    /// </summary>
    public class PadLeadingCharacterConverter : IConverter<string>, IConverter<string, string>
    {
        private readonly int length;
        private readonly char character;

        /// <summary>
        /// Initializes a new instance of the <see cref="PadLeadingCharacterConverter" /> class.
        /// </summary>
        /// <param name="character">The character.</param>
        /// <param name="length">The minimum length.</param>
        public PadLeadingCharacterConverter(char character, int length)
        {
            this.character = character;
            this.length = length;
        }

        /// <summary>
        /// Converts the specified string.
        /// </summary>
        /// <param name="s">The value to convert.</param>
        /// <returns>The converted value.</returns>
        public string Convert(string s)
        {
            // Strings already at or above the target length come back unchanged. They are never
            // truncated.
            if(s == null) return null;//no sense in trying to convert this

            var difference = length - s.Length;
            // This builds a new string on every loop. Example: 'x', length 4, "ab" gives "xxab".
            for (int i = 0; i < difference; i++) s = character + s;
            return s;
        }
    }
}
