/*
 * Records how connecting to one domain went over plain LDAP and over LDAPS. For each protocol it
 * keeps whether the attempt was tried, skipped or successful, along with the port and the error
 * text and code. For LDAPS it also keeps certificate and SSL details. Each property reads a plain
 * backing field without checks, so a new log shows nothing tried, ports of 0 and null errors.
 */
using Ralvorix.Service.Logging;

namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class LdapConnectionLog
    {
        /// <summary>
        /// Nullable, so null marks a log with no section chosen.
        /// </summary>
        private LogSection? _logSection;

        private string _domain;
        private bool _ldapTried;
        /// <summary>
        /// Tried, skipped and success are independent flags, and nothing here prevents setting more
        /// than one.
        /// </summary>
        private bool _ldapSkipped;
        private bool _ldapSuccess;
        private int _ldapPort;
        private string _ldapError;
        private string _ldapFullPath;
        private string _ldapErrorCode;

        private bool _ldapsTried;
        private bool _ldapsSkipped;
        private bool _ldapsSuccess;
        private int _ldapsPort;
        private string _ldapsError;
        private string _ldapsErrorCode;

        /// <summary>
        /// Null until set, which is the state when no LDAPS details were captured.
        /// </summary>
        private LdapsCertificateInfo _ldapsCertificateInfo;
        private LdapsSslInfo _ldapsSslInfo;

        public LdapConnectionLog() { }

        public LogSection? LogSection { get => _logSection; set => _logSection = value; }
        public string Domain { get => _domain; set => _domain = value; }
        public bool LdapTried { get => _ldapTried; set => _ldapTried = value; }
        public bool LdapSkipped { get => _ldapSkipped; set => _ldapSkipped = value; }
        public bool LdapSuccess { get => _ldapSuccess; set => _ldapSuccess = value; }
        public int LdapPort { get => _ldapPort; set => _ldapPort = value; }
        public string LdapError { get => _ldapError; set => _ldapError = value; }
        public string LdapFullPath { get => _ldapFullPath; set => _ldapFullPath = value; }
        public string LdapErrorCode { get => _ldapErrorCode; set => _ldapErrorCode = value; }

        public bool LdapsTried { get => _ldapsTried; set => _ldapsTried = value; }
        public bool LdapsSkipped { get => _ldapsSkipped; set => _ldapsSkipped = value; }
        public bool LdapsSuccess { get => _ldapsSuccess; set => _ldapsSuccess = value; }
        public int LdapsPort { get => _ldapsPort; set => _ldapsPort = value; }
        public string LdapsError { get => _ldapsError; set => _ldapsError = value; }
        public string LdapsErrorCode { get => _ldapsErrorCode; set => _ldapsErrorCode = value; }

        public LdapsCertificateInfo LdapsCertificateInfo { get => _ldapsCertificateInfo; set => _ldapsCertificateInfo = value; }
        public LdapsSslInfo LdapsSslInfo { get => _ldapsSslInfo; set => _ldapsSslInfo = value; }
    }
}
