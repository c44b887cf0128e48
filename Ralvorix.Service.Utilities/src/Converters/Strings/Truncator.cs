namespace Ralvorix.Service.Utilities.Converters.Strings
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Converts the given string to Max Length characters
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance", Justification = "Truncator is well known")]
    public class Truncator : IConverter<string>
    {
        #region Fields

        /// <summary>
        /// Maximum length in characters of the string
        /// </summary>
        private readonly int maxLength;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Truncator"/> class.
        /// </summary>
        /// <param name="maxLength">
        /// Maximum length of the string
        /// </param>
        public Truncator(int maxLength)
        {
            // Zero is allowed and makes every result the empty string.
            if (maxLength < 0)
            {
                throw new ArgumentOutOfRangeException("maxLength", maxLength, "Must be zero or greater");
            }

            this.maxLength = maxLength;
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Truncates the string to a maximum length
        /// </summary>
        /// <param name="s">
        /// String to convert
        /// </param>
        /// <returns>
        /// Truncated string up to the max length
        /// </returns>
        public string Convert(string s)
        {
            // Null becomes empty rather than passing null down a pipeline.
            if (s == null)
            {
                return string.Empty;
            }

            // Cuts by UTF-16 code units, so a surrogate pair at the limit can be split.
            return s.Length <= this.maxLength ? s : s.Substring(0, this.maxLength);
        }

        #endregion
    }
}
