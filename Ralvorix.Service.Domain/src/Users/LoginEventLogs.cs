/*
 * Models the fields of one logon audit event as a root LoginEventLog that owns six sub-objects,
 * plus a date and an impersonation level. The sub-objects cover the subject, login information,
 * new logon, process, network and detailed authentication details. Every property is a plain get
 * and set over its private field, with no checks or conversions, so values stay exactly as they
 * were assigned. All constructors are empty, so sub-objects start null and nested values start
 * null or at their default. Readers must null-check each level before reading a nested value.
 */
using System;

namespace Ralvorix.Service.Domain.Users
{
    /// <summary>
    /// Holds references to its sub-objects rather than copies, so changing a sub-object after
    /// assigning it changes what this log shows.
    /// </summary>
    public class LoginEventLog
    {
        /// <summary>
        /// A non-nullable DateTime, so a log whose date was never set reads DateTime.MinValue
        /// instead of null.
        /// </summary>
        private DateTime _date;
        /// <summary>
        /// Kept as free text; no fixed set of levels is enforced.
        /// </summary>
        private string _impersonationLevel;
        private LoginEventLogSubject _subject;
        private LoginEventLogLoginInformation _loginInformation;
        private LoginEventLogNewLogon _newlogon;
        private LoginEventLogProcessInformation _processInformation;
        private LoginEventLogNetworkInformation _networkInformation;
        private LoginEventLogDetailedAuthenticationInformation _detailedAuthenticationInformation;

        /// <summary>
        /// Leaves all six sub-object fields null; they are only filled through the setters.
        /// </summary>
        public LoginEventLog()
        {
        }

        /// <summary>
        /// No time zone handling happens here, so the DateTime Kind is whatever the setter
        /// receives.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return _date;
            }

            set
            {
                _date = value;
            }
        }

        public string ImpersonationLevel
        {
            get
            {
                return _impersonationLevel;
            }

            set
            {
                _impersonationLevel = value;
            }
        }

        public LoginEventLogSubject Subject
        {
            get
            {
                return _subject;
            }

            set
            {
                _subject = value;
            }
        }

        public LoginEventLogLoginInformation LoginInformation
        {
            get
            {
                return _loginInformation;
            }

            set
            {
                _loginInformation = value;
            }
        }

        public LoginEventLogNewLogon NewLogon
        {
            get
            {
                return _newlogon;
            }

            set
            {
                _newlogon = value;
            }
        }

        public LoginEventLogProcessInformation ProcessInformation
        {
            get
            {
                return _processInformation;
            }

            set
            {
                _processInformation = value;
            }
        }

        public LoginEventLogNetworkInformation NetworkInformation
        {
            get
            {
                return _networkInformation;
            }

            set
            {
                _networkInformation = value;
            }
        }

        /// <summary>
        /// The last of the six sub-objects; like the rest, it is null on a new LoginEventLog.
        /// </summary>
        public LoginEventLogDetailedAuthenticationInformation DetailedAuthenticationInformation
        {
            get
            {
                return _detailedAuthenticationInformation;
            }

            set
            {
                _detailedAuthenticationInformation = value;
            }
        }
    }

    /// <summary>
    /// Authentication details of the event. Only KeyLength is numeric, and it is nullable so a
    /// missing length stays distinct from zero.
    /// </summary>
    public class LoginEventLogDetailedAuthenticationInformation
    {
        /// <summary>
        /// LogonProcess, AuthenticationPackage and PackageName are free strings, and no list of
        /// known values is checked.
        /// </summary>
        private string _logonProcess;
        private string _authenticationPackage;
        /// <summary>
        /// TransitedServices is one string, so any list of services is stored as a single unparsed
        /// value.
        /// </summary>
        private string _transitedServices;
        private string _packageName;
        private int? _keyLength;

        public LoginEventLogDetailedAuthenticationInformation()
        {
        }

        public string LogonProcess
        {
            get
            {
                return _logonProcess;
            }

            set
            {
                _logonProcess = value;
            }
        }

        public string AuthenticationPackage
        {
            get
            {
                return _authenticationPackage;
            }

            set
            {
                _authenticationPackage = value;
            }
        }

        public string TransitedServices
        {
            get
            {
                return _transitedServices;
            }

            set
            {
                _transitedServices = value;
            }
        }

        public string PackageName
        {
            get
            {
                return _packageName;
            }

            set
            {
                _packageName = value;
            }
        }

        /// <summary>
        /// Setting null clears the length, and no minimum or maximum is checked.
        /// </summary>
        public int? KeyLength
        {
            get
            {
                return _keyLength;
            }

            set
            {
                _keyLength = value;
            }
        }
    }

    /// <summary>
    /// Holds a logon type and three flags, all nullable, so each can record a missing value
    /// separately from zero or false.
    /// </summary>
    public class LoginEventLogLoginInformation
    {
        /// <summary>
        /// LogonType is a raw int? with no enum or range check, so any integer is accepted.
        /// </summary>
        private int? _logonType;
        private bool? _restrictedAdminMode;
        private bool? _virtualAccount;
        private bool? _elevatedToken;

        public LoginEventLogLoginInformation()
        {
        }

        public int? LogonType
        {
            get
            {
                return _logonType;
            }

            set
            {
                _logonType = value;
            }
        }

        /// <summary>
        /// RestrictedAdminMode, VirtualAccount and ElevatedToken each have three states: true,
        /// false, or null when not set.
        /// </summary>
        public bool? RestrictedAdminMode
        {
            get
            {
                return _restrictedAdminMode;
            }

            set
            {
                _restrictedAdminMode = value;
            }
        }

        public bool? VirtualAccount
        {
            get
            {
                return _virtualAccount;
            }

            set
            {
                _virtualAccount = value;
            }
        }

        public bool? ElevatedToken
        {
            get
            {
                return _elevatedToken;
            }

            set
            {
                _elevatedToken = value;
            }
        }
    }

    /// <summary>
    /// Where the logon came from: a workstation name, source address text and an optional port.
    /// </summary>
    public class LoginEventLogNetworkInformation
    {
        private string _workstationName;
        /// <summary>
        /// The address is kept as a string, so no address format check is made and any text is
        /// accepted.
        /// </summary>
        private string _sourceNetworkAddress;
        /// <summary>
        /// Nullable, so an absent port stays null rather than 0.
        /// </summary>
        private int? _sourcePort;

        public LoginEventLogNetworkInformation()
        {
        }

        public string WorkstationName
        {
            get
            {
                return _workstationName;
            }

            set
            {
                _workstationName = value;
            }
        }

        public string SourceNetworkAddress
        {
            get
            {
                return _sourceNetworkAddress;
            }

            set
            {
                _sourceNetworkAddress = value;
            }
        }

        public int? SourcePort
        {
            get
            {
                return _sourcePort;
            }

            set
            {
                _sourcePort = value;
            }
        }
    }

    /// <summary>
    /// Details of the account the logon created: ids, names and domains as strings, plus an
    /// optional GUID.
    /// </summary>
    public class LoginEventLogNewLogon
    {
        private string _newLogonSecurityId;
        private string _newLogonAccountName;
        private string _newLogonAccountDomain;
        /// <summary>
        /// NewLogonLogonId and NewLogonLinkedLogonId are kept as text and never parsed into numbers
        /// here.
        /// </summary>
        private string _newLogonLogonId;
        private string _newLogonLinkedLogonId;
        private string _newLogonNetworkAccountName;
        private string _newLogonNetworkAccountDomain;
        /// <summary>
        /// Guid? lets a missing GUID be null, separate from any GUID value that was actually read.
        /// </summary>
        private Guid? _newLogonGuid;

        public LoginEventLogNewLogon()
        {
        }

        /// <summary>
        /// Every NewLogon string property accepts null and any text, and the special values
        /// documented below are stored like any other.
        /// </summary>
        public string NewLogonSecurityId
        {
            get
            {
                return _newLogonSecurityId;
            }

            set
            {
                _newLogonSecurityId = value;
            }
        }

        public string NewLogonAccountName
        {
            get
            {
                return _newLogonAccountName;
            }

            set
            {
                _newLogonAccountName = value;
            }
        }

        public string NewLogonAccountDomain
        {
            get
            {
                return _newLogonAccountDomain;
            }

            set
            {
                _newLogonAccountDomain = value;
            }
        }

        public string NewLogonLogonId
        {
            get
            {
                return _newLogonLogonId;
            }

            set
            {
                _newLogonLogonId = value;
            }
        }

        /// <summary>
        ///     A valid value is 0x0, and means that this logon is not linked
        ///     to any other logon session.
        /// </summary>
        public string NewLogonLinkedLogonId
        {
            get
            {
                return _newLogonLinkedLogonId;
            }

            set
            {
                _newLogonLinkedLogonId = value;
            }
        }

        /// <summary>
        ///     A valid value is "-", which is advanced auditing's NUL
        ///     character substitution value.
        /// </summary>
        public string NewLogonNetworkAccountName
        {
            get
            {
                return _newLogonNetworkAccountName;
            }

            set
            {
                _newLogonNetworkAccountName = value;
            }
        }

        /// <summary>
        ///     A valid value is "-", which is advanced auditing's NUL
        ///     character substitution value.
        /// </summary>
        public string NewLogonNetworkAccountDomain
        {
            get
            {
                return _newLogonNetworkAccountDomain;
            }

            set
            {
                _newLogonNetworkAccountDomain = value;
            }
        }

        /// <summary>
        ///     A valid value is "{00000000-0000-0000-0000-000000000000}",
        ///     and means that no GUID was assigned to this user.
        /// </summary>
        public Guid? NewLogonGuid
        {
            get
            {
                return _newLogonGuid;
            }

            set
            {
                _newLogonGuid = value;
            }
        }
    }

    /// <summary>
    /// The process tied to the logon: its id and its name.
    /// </summary>
    public class LoginEventLogProcessInformation
    {
        /// <summary>
        /// ProcessId is a string rather than a number, so the id is kept in whatever format the
        /// source gives.
        /// </summary>
        private string _processId;
        private string _processName;

        public LoginEventLogProcessInformation()
        {
        }

        public string ProcessId
        {
            get
            {
                return _processId;
            }

            set
            {
                _processId = value;
            }
        }

        public string ProcessName
        {
            get
            {
                return _processName;
            }

            set
            {
                _processName = value;
            }
        }
    }

    /// <summary>
    /// Subject account of the event: security id, name, domain and logon id, all plain strings with
    /// no format checks.
    /// </summary>
    public class LoginEventLogSubject
    {
        private string _securityId;
        private string _accountName;
        private string _accountDomain;
        /// <summary>
        /// This LogonId is separate from NewLogon.NewLogonLogonId, and nothing in this file links
        /// the two.
        /// </summary>
        private string _logonId;

        public LoginEventLogSubject()
        {
        }

        public string SecurityId
        {
            get
            {
                return _securityId;
            }

            set
            {
                _securityId = value;
            }
        }

        public string AccountName
        {
            get
            {
                return _accountName;
            }

            set
            {
                _accountName = value;
            }
        }

        public string AccountDomain
        {
            get
            {
                return _accountDomain;
            }

            set
            {
                _accountDomain = value;
            }
        }

        public string LogonId
        {
            get
            {
                return _logonId;
            }

            set
            {
                _logonId = value;
            }
        }
    }
}
