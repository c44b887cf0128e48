/*
 * Captures proxy settings as a list of exception entries plus general options and per-protocol
 * enable values, each kept as an unparsed string. The exceptions live in a non-generic ArrayList,
 * so items come back typed as object and need a cast on read. Any object type can also be added
 * without a compile-time error, so readers should not assume every entry is a string.
 */
using System.Collections;

namespace Ralvorix.Service.Domain.Mac
{
    public class MacProxies
    {
        /// <summary>
        /// Starts as an empty list, but because it is a public field, callers may replace it, and
        /// reading code cannot rely on it staying non-null.
        /// </summary>
        public ArrayList ExceptionsList = new ArrayList();
        private string _configurationMethod;
        private string _excludeSimpleHostnames;
        private string _ftpPassive;
        private string _autoDiscoveryEnabled;
        private string _ftpEnable;
        private string _gopherEnable;
        private string _httpEnable;
        private string _httpsEnable;
        private string _rtspEnable;
        private string _socksEnable;
        public MacProxies() { }
        public string ConfigurationMethod
        {
            get
            {
                return _configurationMethod;
            }
            set
            {
                _configurationMethod = value;
            }
        }
        public string ExcludeSimpleHostnames
        {
            get
            {
                return _excludeSimpleHostnames;
            }
            set
            {
                _excludeSimpleHostnames = value;
            }
        }
        public string FTPPassive
        {
            get
            {
                return _ftpPassive;
            }
            set
            {
                _ftpPassive = value;
            }
        }
        public string AutoDiscoveryEnabled
        {
            get
            {
                return _autoDiscoveryEnabled;
            }
            set
            {
                _autoDiscoveryEnabled = value;
            }
        }
        /// <summary>
        /// Each Enable property holds text as given, so checking whether a protocol is enabled
        /// means comparing against whatever string the scanner wrote. A null only means no value
        /// was stored, not that the protocol is off.
        /// </summary>
        public string FTPEnable
        {
            get
            {
                return _ftpEnable;
            }
            set
            {
                _ftpEnable = value;
            }
        }
        public string GopherEnable
        {
            get
            {
                return _gopherEnable;
            }
            set
            {
                _gopherEnable = value;
            }
        }
        public string HTTPEnable
        {
            get
            {
                return _httpEnable;
            }
            set
            {
                _httpEnable = value;
            }
        }
        public string HTTPSEnable
        {
            get
            {
                return _httpsEnable;
            }
            set
            {
                _httpsEnable = value;
            }
        }
        public string RTSPEnable
        {
            get
            {
                return _rtspEnable;
            }
            set
            {
                _rtspEnable = value;
            }
        }
        public string SOCKSEnable
        {
            get
            {
                return _socksEnable;
            }
            set
            {
                _socksEnable = value;
            }
        }
    }
}
