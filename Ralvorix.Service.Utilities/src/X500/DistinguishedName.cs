using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.X500
{
    /// <summary>
    /// Represents an X.500 distinguished name that identifies an entry in a directory.
    /// The distinguished name (DN) is a sequence of relative distinguished names (RDN) connected by commas.
    /// </summary>
    public class DistinguishedName
    {
        #region Fields
        private readonly IReadOnlyList<string> rdnList;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructs a new instance of DistinguishedName.
        /// </summary>
        /// <param name="dnString">A string that represents a distinguished name.</param>
        public DistinguishedName(string dnString)
        {
            // Null, empty or whitespace-only input gives an empty list and skips the scanner. Any
            // other input yields at least one entry, because the last part is always added.
            this.rdnList = (IReadOnlyList<string>)(string.IsNullOrWhiteSpace(dnString) ? new List<string>(0) : DistinguishedName.ParseDnString(dnString).ToList<string>());
        }
        #endregion

        #region Properties
        /// <summary>
        /// Relative distinguished names, a sequence of name=value pairs.
        /// </summary>
        public IReadOnlyList<string> RdnList
        {
            get
            {
                return this.rdnList;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Joins the already trimmed parts with a single separator, so the output can differ in
            // spacing from the parsed input.
            return string.Join(global::cg.acc(-1429574477), (IEnumerable<string>) this.RdnList);
        }

        /// <summary>
        /// Parses a DN string into an enumeration of relative distinguished names.
        /// </summary>
        /// <param name="dnString">A string that represents a distinguished name.</param>
        /// <returns>An IEnumerable of strings, each representing an RDN.</returns>
        private static IEnumerable<string> ParseDnString(string dnString)
        {
            List<string> collection = new List<string>();
            RdnScanner scanner = new RdnScanner(dnString);
            scanner.MoveFirst();
            // Escape handling may advance the position inside a handler. The MoveNext below then
            // steps past the escaped character, so each character is visited once.
            while (!scanner.EOL)
            {
                switch (scanner.State)
                {
                    case ParserState.LookingForSeparator:
                        DistinguishedName.ParseLookingForSeparatorCharacter(scanner, (IList<string>)collection);
                        break;
                    case ParserState.InQuotedString:
                        DistinguishedName.ParseInQuote(scanner);
                        break;
                }
                scanner.MoveNext();
            }
            // The text after the last separator is added unconditionally. So "a=1,b=2" gives two
            // parts, and a trailing comma as in "a=1," gives a final empty string.
            collection.Add(scanner.GetRdn());
            return (IEnumerable<string>)collection;
        }

        /// <summary>
        /// Parses a DN string while looking for the comma or semicolon within a relative distinguished name.
        /// </summary>
        /// <param name="scanner">The scanner to parse the DN string.</param>
        /// <param name="rdnList">List to add DN strings.</param>
        private static void ParseLookingForSeparatorCharacter(RdnScanner scanner, IList<string> rdnList)
        {
            char current = scanner.Current;
            switch (current)
            {
                case ',':
                case ';':
                    // GetRdn trims only the ends of the part, so spaces around a separator are
                    // dropped and inner spaces are kept. ClearRdn must follow, or the next part
                    // would start with this one's text.
                    rdnList.Add(scanner.GetRdn());
                    scanner.ClearRdn();
                    break;
                default:
                    // Quote and backslash characters are kept in the part rather than removed.
                    // This lets ToString reproduce the quoting and escaping.
                    scanner.AppendToRdn(current);
                    switch (current)
                    {
                        case '"':
                            scanner.State = ParserState.InQuotedString;
                            break;
                        case '\\':
                            // The backslash and the character after it are both appended. An
                            // escaped comma or quote therefore neither splits the part nor changes
                            // the state.
                            scanner.MoveNext();
                            // A backslash as the last character has nothing to escape, so the
                            // whole input is rejected.
                            if (scanner.EOL)
                                throw new ArgumentException(global::cg.acc(-1429585712), scanner.DnString);
                            scanner.AppendToRdn(scanner.Current);
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Parses a DN string while looking for a closing quote mark.
        /// </summary>
        /// <param name="scanner">The scanner to parse the distinguished name.</param>
        private static void ParseInQuote(RdnScanner scanner)
        {
            // Separators here are ordinary text, so "cn=\"a,b\"" stays one part. If no closing
            // quote appears, scanning runs to the end without an error, and the rest becomes the
            // final part.
            char current = scanner.Current;
            scanner.AppendToRdn(current);
            switch (current)
            {
                case '"':
                    scanner.State = ParserState.LookingForSeparator;
                    break;
                case '\\':
                    scanner.MoveNext();
                    if (scanner.EOL)
                        throw new ArgumentException(global::cg.acc(-1429585712), scanner.DnString);
                    scanner.AppendToRdn(scanner.Current);
                    break;
            }
        }
        #endregion
    }
}
