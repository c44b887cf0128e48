/*
 * Stores HTTP and HTTPS details of one endpoint and decides whether they point to a security
 * appliance. IsFromSecurityProxy looks for four built-in vendor names inside the server, title,
 * certificate issuer and subject strings. A process-wide, case-insensitive exclusion set removes
 * vendor names from that search. InitializeExclusionsFromConfig fills it once, and
 * SetExcludedProxyIndicators can replace it at any time. The exclusion set is static and shared,
 * while the HTTP fields belong to each instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain
{
    public class HttpInfo
    {
        public HttpInfo()
        {
        }

        #region [Security servers]

        /// <summary>
        /// Set only inside the lock, after the exclusion set is assigned. Once it is true, later
        /// calls to InitializeExclusionsFromConfig return without touching the set.
        /// </summary>
        private static bool _isInitialized = false;

        public static void InitializeExclusionsFromConfig(string semicolonDelimitedExclusions)
        {
            if (_isInitialized)
            {
                // only initialize once
                return;
            }
            lock(_exclusionMgmtLock)
            {
                // when two threads enter here at the same time, only one is allowed to initialize -> check initialized again
                if (_isInitialized)
                {
                    // only initialize once
                    return;
                }
                // Null or whitespace-only input leaves the current set unchanged but still marks
                // initialization done. Splitting drops empty entries; for example "Sonicwall;
                // fortigate;;" yields "Sonicwall" and " fortigate", which
                // SetExcludedProxyIndicators then trims.
                if(!String.IsNullOrWhiteSpace(semicolonDelimitedExclusions))
                    SetExcludedProxyIndicators((string.IsNullOrEmpty(semicolonDelimitedExclusions)) ? null : semicolonDelimitedExclusions.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
                _isInitialized = true;
            }
        }

        /// <summary>
        /// Builds a new HashSet and swaps the shared reference instead of editing the old set, so a
        /// reader sees either the old set or the new one in full. Blank entries are dropped and the
        /// rest trimmed. It has no once-only guard, so a call overrides configured exclusions, and
        /// null clears them all.
        /// </summary>
        public static void SetExcludedProxyIndicators(IEnumerable<string> exclusions)
        {
            if (exclusions == null)
            {
                _securityServersExclusionList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            }
            else
            {
                _securityServersExclusionList = new HashSet<string>(exclusions.Where(s => !String.IsNullOrWhiteSpace(s)).Select(s => s.Trim()), StringComparer.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// Matched as substrings ignoring case, so "FortiGate-100D" or "SONICWALL" in a field
        /// counts as a hit.
        /// </summary>
        private readonly static string[] _defaultSecurityServers = new string[] { "Barracuda", "Sonicwall", "ZyWALL", "Fortigate" };
        /// <summary>
        /// Marked volatile so a set assigned on one thread is seen by readers on others without
        /// taking the lock. It starts empty, so no vendor is excluded.
        /// </summary>
        private static volatile HashSet<string> _securityServersExclusionList = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static readonly object _exclusionMgmtLock = new object();

        #endregion

        #region [HTTP fields]

        private HttpProtocol _httpProtocol;
        public HttpProtocol HttpProtocol
        {
            get { return _httpProtocol; }
            set { _httpProtocol = value; }
        }

        private string _url;
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        private string _httpServer;
        public string HttpServer
        {
            get { return _httpServer; }
            set { _httpServer = value; }
        }

        private string _httpTitle;
        public string HttpTitle
        {
            get { return _httpTitle; }
            set { _httpTitle = value; }
        }

        /// <summary>
        /// These sets compare with InvariantCultureIgnoreCase, so values that differ only in case
        /// are stored once. The setters accept any set, including null.
        /// </summary>
        private HashSet<string> _httpHeaderWwwAuthenticate = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
        public HashSet<string> HttpHeaderWwwAuthenticate
        {
            get { return _httpHeaderWwwAuthenticate; }
            set { _httpHeaderWwwAuthenticate = value; }
        }


        private HashSet<string> _httpsCertificateIssuers = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
        public HashSet<string> HttpsCertificateIssuers
        {
            get { return _httpsCertificateIssuers; }
            set { _httpsCertificateIssuers = value; }
        }

        private HashSet<string> _httpsCertificateSubjects = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
        public HashSet<string> HttpsCertificateSubjects
        {
            get { return _httpsCertificateSubjects; }
            set { _httpsCertificateSubjects = value; }
        }

        private int _port;
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private HashSet<string> _cookies = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
        public HashSet<string> Cookies
        {
            get { return _cookies; }
            set { _cookies = value; }
        }

        private string _faviconMd5 = null;
        public string FaviconMd5
        {
            get { return _faviconMd5; }
            set { _faviconMd5 = value; }
        }

        #endregion

        /// <summary>
        /// Checks the server, then the title, then each issuer and subject, and returns true at the
        /// first one that contains a default vendor name that is not excluded. WWW-Authenticate
        /// values, cookies, port and favicon hash play no part. Example: HttpServer "fortigate-200"
        /// gives true, unless "Fortigate" is excluded, in which case the search goes on.
        /// </summary>
        public bool IsFromSecurityProxy()
        {
            // check the simple strings 
            if (ContainsDefaultSecurityServerIndicator(HttpServer))
            {
                return true;
            }
            if (ContainsDefaultSecurityServerIndicator(HttpTitle))
            {
                return true;
            }
            // check the hash sets
            if (HttpsCertificateIssuers != null)
            {
                foreach (var s in HttpsCertificateIssuers)
                {
                    if (ContainsDefaultSecurityServerIndicator(s))
                    {
                        return true;
                    }
                }
            }
            if (HttpsCertificateSubjects != null)
            {
                foreach (var s in HttpsCertificateSubjects)
                {
                    if (ContainsDefaultSecurityServerIndicator(s))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static bool ContainsDefaultSecurityServerIndicator(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return false;
            }
            foreach (var _defaultSecurityServer in _defaultSecurityServers)
            {
                // The exclusion set is read for each vendor on every call, so a set replaced by
                // SetExcludedProxyIndicators takes effect at the next check.
                if (!_securityServersExclusionList.Contains(_defaultSecurityServer))
                {
                    if (s.IndexOf(_defaultSecurityServer, StringComparison.OrdinalIgnoreCase) >= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
