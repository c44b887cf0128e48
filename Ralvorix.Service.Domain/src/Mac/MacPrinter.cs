/*
 * Describes one printer as a flat set of string properties. Each setter stores its value
 * unchanged, and each unset property reads as null. Nothing here validates the URI or ties the
 * printer to its driver, PPD or print server values, so any cross-checking between them is up to
 * the code that reads the object.
 */
namespace Ralvorix.Service.Domain.Mac
{
    public class MacPrinter
    {
        private string _name;
        private string _default;
        private string _driverVersion;
        private string _ppd;
        private string _ppdFileVersion;
        private string _printServer;
        private string _postScriptVersion;
        private string _uri;
        private string _status;
        public MacPrinter() { }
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
        /// Default is text rather than a bool, so finding the default printer in a list means
        /// comparing strings. Nothing here stops more than one printer from carrying the same
        /// value.
        /// </summary>
        public string Default
        {
            get
            {
                return _default;
            }
            set
            {
                _default = value;
            }
        }
        /// <summary>
        /// DriverVersion and PPDFileVersion are independent strings that may disagree; nothing here
        /// reconciles them.
        /// </summary>
        public string DriverVersion
        {
            get
            {
                return _driverVersion;
            }
            set
            {
                _driverVersion = value;
            }
        }
        public string PPD
        {
            get
            {
                return _ppd;
            }
            set
            {
                _ppd = value;
            }
        }
        public string PPDFileVersion
        {
            get
            {
                return _ppdFileVersion;
            }
            set
            {
                _ppdFileVersion = value;
            }
        }
        public string PrintServer
        {
            get
            {
                return _printServer;
            }
            set
            {
                _printServer = value;
            }
        }
        public string PostScriptVersion
        {
            get
            {
                return _postScriptVersion;
            }
            set
            {
                _postScriptVersion = value;
            }
        }
        /// <summary>
        /// URI is held as a plain string, not as System.Uri, so malformed text is accepted. Convert
        /// it with Uri.TryCreate when a parsed form is needed.
        /// </summary>
        public string URI
        {
            get
            {
                return _uri;
            }
            set
            {
                _uri = value;
            }
        }
        public string Status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }
    }
}
