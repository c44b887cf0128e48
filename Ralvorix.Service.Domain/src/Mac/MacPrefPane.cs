/*
 * Records one preference pane as a flat set of strings, with no parsing, defaults or checks. Any
 * value that was never assigned reads as null, so readers must handle a missing version,
 * identifier or location.
 */
namespace Ralvorix.Service.Domain.Mac
{
    public class MacPrefPane
    {
        private string _name;
        private string _version;
        private string _supportedBy;
        private string _visible;
        private string _identifier;
        private string _location;
        private string _has64BitIntelCode;
        public MacPrefPane() { }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }
        /// <summary>
        /// Version is plain text, so a string comparison puts "10.0" before "9.0". Parse the
        /// versions before ordering them.
        /// </summary>
        public string Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }
        public string SupportedBy
        {
            get
            {
                return _supportedBy;
            }
            set
            {
                _supportedBy = value;
            }
        }
        public string Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
            }
        }
        public string Identifier
        {
            get
            {
                return _identifier;
            }
            set
            {
                _identifier = value;
            }
        }
        public string Location
        {
            get
            {
                return _location;
            }
            set
            {
                _location = value;
            }
        }
        /// <summary>
        /// Has64BitIntelCode and Visible are strings, not bools, so a caller must compare them
        /// against the exact text the scanner produced rather than test them directly as true or
        /// false.
        /// </summary>
        public string Has64BitIntelCode
        {
            get
            {
                return _has64BitIntelCode;
            }
            set
            {
                _has64BitIntelCode = value;
            }
        }
    }
}
