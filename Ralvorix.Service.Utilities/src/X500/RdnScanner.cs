using System;
using System.Linq;
using System.Text;

namespace Ralvorix.Service.Utilities.X500
{
    /// <summary>
    /// Scans a dn string for individual rdns.
    /// </summary>
    internal class RdnScanner
    {
        #region Fields
        /// <summary>
        /// One builder is reused for every part and reset through ClearRdn rather than replaced.
        /// </summary>
        private readonly StringBuilder rdnBuilder = new StringBuilder();
        /// <summary>
        /// Starts as the enum's default value. The parser relies on this being LookingForSeparator,
        /// since it never sets the state before scanning.
        /// </summary>
        private ParserState state;
        #endregion

        #region Constructor
        /// <summary>
        /// Instantiates a new instance of RdnScanner.
        /// </summary>
        /// <param name="dnString">A DN string that represents a distinguished name.</param>
        public RdnScanner(string dnString)
        {
            this.DnString = dnString;
            // Cached once, because DnString is read-only and cannot change length.
            this.Length = dnString.Length;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Current state of the scanner.
        /// </summary>
        public ParserState State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = value;
            }
        }

        /// <summary>
        /// The DN string to parse.
        /// </summary>
        public string DnString { get; }

        /// <summary>
        /// End-of-line.
        /// </summary>
        public bool EOL
        {
            get
            {
                // True once the position reaches or passes the end. After an escape step the
                // position can be exactly at the end.
                return this.CurrentPos >= this.Length;
            }
        }

        /// <summary>
        /// The character at the current position in the DN string.
        /// </summary>
        public char Current
        {
            get
            {
                // Returns char.MinValue past the end instead of throwing. Callers still check EOL
                // before using the value.
                return this.EOL ? char.MinValue : this.DnString[this.CurrentPos];
            }
        }

        /// <summary>
        /// Position in the string.
        /// </summary>
        private int CurrentPos { get; set; }

        /// <summary>
        /// Length of the DN string.
        /// </summary>
        private int Length { get; }
        #endregion

        #region Methods 
        /// <summary>
        /// Moves the current position back to the start of the string.
        /// </summary>
        public void MoveFirst()
        {
            this.CurrentPos = 0;
        }

        /// <summary>
        /// Moves the current poisition to the next character.
        /// </summary>
        public void MoveNext()
        {
            ++this.CurrentPos;
        }

        /// <summary>
        /// Appends a character to the current rdn.
        /// </summary>
        /// <param name="c">A character to add to the current rdn.</param>
        public void AppendToRdn(char c)
        {
            this.rdnBuilder.Append(c);
        }

        /// <summary>
        /// Returns the current rdn.
        /// </summary>
        /// <returns></returns>
        public string GetRdn()
        {
            // Trims leading and trailing whitespace, including whitespace that sits inside quotes
            // at the very edge of a part.
            return this.rdnBuilder.ToString().Trim();
        }

        /// <summary>
        /// Resets the current rdn to an empty string.
        /// </summary>
        public void ClearRdn()
        {
            // Setting Length to zero empties the builder but keeps its capacity for the next part.
            this.rdnBuilder.Length = 0;
        }
        #endregion
    }
}
