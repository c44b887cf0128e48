using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Management.Automation;
using System.Text.RegularExpressions;
using Ralvorix.PowerShell;
using Ralvorix.Service.Domain.Users;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.ELinq;
using Ralvorix.Service.Utilities.Wmi;
using LogSection = Ralvorix.Service.Logging.LogSection;

namespace Ralvorix.Scanning.Windows.UserScanning
{
    /// <summary>
    /// This class is used to scan users.
    /// </summary>
    public class UserScanner : IUserScanner
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public UserScanner()
        {
        }
        
        /// <summary>
        /// Gets all the user logons from the <see cref="EventLogRecord"/> of security account logons.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <param name="credentials">The credentials.</param>
        /// <returns>A list of <see cref="UserLogon"/>.</returns>
        public List<UserLogon> GetUserLogonsFromEventlogWithPowershell(string target = "localhost", List<SecureCredentials> credentials = null)
        {
            var cred = credentials;

            if (credentials == null)
            {
                cred = new List<SecureCredentials>();
                cred.Add(new SecureCredentials("ServiceAccount2012", "<password>"));
            }

            var userLogons = new List<UserLogon>();

            // A null result means the remote run gave nothing. The caller then gets an empty list,
            // not null.
            PsScriptResult result = PsRunner.ConnectAndExecute(target, cred, "powershell/userscanning/UserLogons.ps1");

            if (result == null)
            {
                return userLogons.OrderBy(x => x.Time).ToList();
            }


            foreach (PSObject item in result.Items)
            {
                try
                {
                    var tmpUserLogon = MapToUserLogon(item);
                    // An entry is kept only when both the user and the SID are present.
                    if (!string.IsNullOrWhiteSpace(tmpUserLogon.User) && !string.IsNullOrWhiteSpace(tmpUserLogon.Ssid))
                    {
                        userLogons.Add(tmpUserLogon);
                    }
                }
                catch (Exception exception)
                {
                    Logger.LogSection(LogSection.UserScanning, LogLevel.Error, exception, $"Error casting powershell object into a UserLogon object", LoggingType.Text);
                }
            }

            // Sorting is by time, ascending. OrderBy is stable, so entries with equal times keep
            // the order the script produced.
            return userLogons.OrderBy(x => x.Time).ToList();
        }

        /// <summary>
        /// Gets the users username and domain from the windows registry. Returns new ValueTuple(null, null) if a wmi query failed.
        /// </summary>
        /// <param name="managementScope">Optional: an instance of a management scope, who is connected to the desired remote target. This will ignore the open and close connection step.</param>
        /// <returns>The user name and user login domain. Returns new ValueTuple(null, null) if a wmi query failed.</returns>
        public (string LoginDomain, string Username) GetUserFromRegistry(ManagementScope managementScope = null)
        {
            if (managementScope != null)
            {
                return GetUserFromRegistryInternal(managementScope);
            }

            // The disposer opens its own scope and releases it when this method returns. A scope
            // passed in by the caller is left open, because ownership stays with the caller.
            using var managementScopeDisposer = new ManagementScopeDisposer();
            return GetUserFromRegistryInternal(managementScopeDisposer.Scope);
        }

        private (string LoginDomain, string Username) GetUserFromRegistryInternal(ManagementScope managementScope)
        {
            try
            {
                var registryValueWithWmi= "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Authentication\\LogonUI";
                var keyName = "LastLoggedOnUser";
                // The registry read may wait up to 15 minutes.
                var result = (string) WmiUtils.GetRegistryValueWithWmi(registryValueWithWmi, keyName, managementScope, new ConnectionOptions { Timeout = new TimeSpan(0, 15, 0) });
                if (result is null)
                {
                    return (null, null);
                }

                // "DOMAIN\\name" splits into ("DOMAIN", "name"). A value without a backslash
                // returns the same text as both domain and name. With more than one backslash, the
                // middle parts are dropped.
                var stringList = result.Split(new[] {'\\'}).ToList();
                return (stringList.FirstOrDefault(), stringList.LastOrDefault());
            }
            catch
            {
                // Every failure, including a value that is not a string, gives (null, null)
                // instead of throwing.
                return (null, null);
            }
        }

        /// <summary>
        /// Gets the users ssid from the windows registry. Returns null if a wmi query failed.
        /// </summary>
        /// <param name="managementScope">Optional: an instance of a management scope, who is connected to the desired remote target. This will ignore the open and close connection step.</param>
        /// <returns>The user's SSID. Returns null if a wmi query failed.</returns>
        public string GetUserSsidFromRegistry(ManagementScope managementScope = null)
        {
            if (managementScope != null)
            {
                return GetUserSsidFromRegistryInternal(managementScope);
            }

            using var managementScopeDisposer = new ManagementScopeDisposer();
            return GetUserSsidFromRegistryInternal(managementScopeDisposer.Scope);
        }

        /// <summary>
        /// Gets the users ssid from the windows registry. Returns null if a wmi query failed.
        /// </summary>
        /// <param name="managementScope">Required: A management scope instance, who is connected to the desired remote target.</param>
        /// <returns>The user's SSID. Returns null if a wmi query failed.</returns>
        public string GetUserSsidFromRegistryInternal(ManagementScope managementScope)
        {
            try
            {
                var key = "SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Authentication\\LogonUI";
                var valueName = "SelectedUserSID";
                // The cast throws if the value is not a string, and the catch turns that into
                // null.
                return (string)WmiUtils.GetRegistryValueWithWmi(key, valueName, managementScope, new ConnectionOptions { Timeout = new TimeSpan(0, 15, 0) });
            }
            catch
            {
                return null;
            }
        }


        /// <summary>
        /// Gets all the user logons from all 'ROOT\\CIMV2' Win32_LogonSession and 'ROOT\\CIMV2' Win32_LoggedOnUser classes. Returns empty list if an exception occurs.
        /// </summary>
        /// <param name="managementScope">Optional: an instance of a management scope, who is connected to the desired remote target. This will ignore the open and close connection step.</param>
        /// <returns>A list of <see cref="WmiUserLogonSession"/>. Returns empty list if an exception occurs..</returns>
        public List<WmiUserLogonSession> GetUserLogonsFromWmi(ManagementScope managementScope = null)
        {
            if (managementScope != null)
            {
                return GetUserLogonsFromWmiInternal(managementScope);
            }

            using var managementScopeDisposer = new ManagementScopeDisposer();
            return GetUserLogonsFromWmiInternal(managementScopeDisposer.Scope);
        }

        /// <summary>
        /// Gets all the user logons from all 'ROOT\\CIMV2' Win32_LogonSession and 'ROOT\\CIMV2' Win32_LoggedOnUser classes. Returns empty list if an exception occurs.
        /// </summary>
        /// <param name="managementScope">Required: A management scope instance, who is connected to the desired remote target.</param>
        /// <returns>A list of <see cref="WmiUserLogonSession"/>. Returns empty list if an exception occurs..</returns>
        public List<WmiUserLogonSession> GetUserLogonsFromWmiInternal(ManagementScope managementScope)
        {
            // Both lists are read from the same scope before the join. Either one is empty if its
            // query failed, and the result is then empty.
            var logonSessions = GetLogonSessionsWithWmi(managementScope);
            var loggedOnUsers = GetLoggedOnUsersWithWmi(managementScope);

            var userWmiLogonList = new List<WmiUserLogonSession>();

            foreach (var wmiLogonSession in logonSessions)
            {
                // SingleOrDefault throws if two logged-on-user entries share one LogonId. This
                // method has no try block, so that exception reaches the caller. Sessions with no
                // matching entry are dropped.
                var matchingWmiUserLogon = loggedOnUsers.SingleOrDefault(userLogon => userLogon.LogonId == wmiLogonSession.LogonId);

                if (!(matchingWmiUserLogon is null))
                {
                    userWmiLogonList.Add(new WmiUserLogonSession
                    {
                        LogonId = wmiLogonSession.LogonId,
                        Date = wmiLogonSession.Date,
                        Username = matchingWmiUserLogon.Username,
                        Userdomain = matchingWmiUserLogon.Userdomain
                    });
                }
            }

            // Sorted ascending by session start time.
            return userWmiLogonList.OrderBy(x => x.Date).ToList();
        }

        /// <summary>
        /// Gets all the user logons from <see cref="EventLogRecord"/> Microsoft-Windows-Security-Auditing with Id == 4624 and LogonType != 5. Returns empty list if an exception occurs.
        /// <para>This uses 'ManagementObjectSearcher'</para></summary>
        /// <param name="managementScope">Optional: an instance of a management scope, who is connected to the desired remote target. This will ignore the open and close connection step.</param>
        /// <param name="dateFilter">Optional: Where clause filter date. Filters the events that occured later than the passed date.</param>
        /// <returns>A list of <see cref="LoginEventLog"/>. Returns empty list if an exception occurs..</returns>
        public List<LoginEventLog> GetUserLoginEventLogs(ManagementScope managementScope = null, DateTime? dateFilter = null)
        {
            if (managementScope != null)
            {
                return GetUserLoginEventLogsInternal(managementScope, dateFilter);
            }

            using var managementScopeDisposer = new ManagementScopeDisposer();
            return GetUserLoginEventLogsInternal(managementScopeDisposer.Scope, dateFilter);
        }

        /// <summary>
        /// Gets all the user logons from <see cref="EventLogRecord"/> Microsoft-Windows-Security-Auditing with Id == 4624 and LogonType != 5. Returns empty list if an exception occurs.
        /// <para>This uses 'ManagementObjectSearcher'</para></summary>
        /// <param name="managementScope">Required: A management scope instance, who is connected to the desired remote target.</param>
        /// <param name="dateFilter">Optional: Where clause filter date. Filters the events that occured later than the passed date.</param>
        /// <returns>A list of <see cref="LoginEventLog"/>. Returns empty list if an exception occurs..</returns>
        public List<LoginEventLog> GetUserLoginEventLogsInternal(ManagementScope managementScope, DateTime? dateFilter = null)
        {
            var loginEventLogList = new List<LoginEventLog>();

            try
            {
                // The date is converted to DMTF text because Win32_NTLogEvent compares
                // TimeGenerated as a DMTF string. Null means no lower bound, so every matching
                // event is returned.
                var dateFilterWhereClause = dateFilter != null ? $" AND TimeGenerated >= '{ManagementDateTimeConverter.ToDmtfDateTime((DateTime) dateFilter)}'" : string.Empty;

                // WQL LIKE uses "%" as a wildcard. The NOT LIKE drops any message where some text
                // after "Logon Type:" is followed by " 5". The optional date clause is appended
                // last, so it is ANDed onto all the other conditions.
                var query = $"SELECT * FROM Win32_NTLogEvent WHERE LogFile = 'Security' AND EventIdentifier = 4624 AND Message LIKE '%Logon Type:%' AND Message NOT LIKE '%Logon Type:% 5%'{dateFilterWhereClause}";

                using var managementObjectDisposer = new ManagementObjectDisposer();
                // The enumeration is forward-only and streamed, so the results can be walked only
                // once. The timeout applies to each wait for the next result, not to the whole
                // query.
                var enumerationOptions = new EnumerationOptions
                {
                    Rewindable = false,
                    ReturnImmediately = true,
                    Timeout = ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes()
                };
                // Without a scope this falls back to a default ManagementScope. Each event is
                // mapped on its own, so one bad message is logged and the loop goes on.
                foreach (ManagementBaseObject managementBaseObject in managementObjectDisposer.Get(query, managementScope ?? new ManagementScope(), enumerationOptions))
                {
                    try
                    {
                        loginEventLogList.Add(MapToLoginEventLog(managementBaseObject));
                    }
                    catch (Exception exception)
                    {

                        Logger.LogSection(LogSection.UserScanning, LogLevel.Error, exception, $"Error casting 'EventLog' to 'LoginEventLog'", LoggingType.Text);
                    }
                }
            }
            catch(Exception e)
            {
                Logger.LogSection(LogSection.UserScanning, LogLevel.Error, e, "Error querying 'Win32_NTLogEvent'", LoggingType.Text);
            }

            // A failed query still returns the events gathered before the failure, sorted
            // ascending by date.
            return loginEventLogList.OrderBy(x => x.Date).ToList();
        }

        private LoginEventLog MapToLoginEventLog(ManagementBaseObject managementObject)
        {
            var message = managementObject["Message"]?.ToString();

            // Each field is taken from the event text by a lookbehind on its label as the message
            // spells it ("Logon ID:") and one whitespace character; the capture runs to the end of
            // that line and is trimmed. The Subject and New Logon sections share their labels, so
            // the subject's fields, which come first, are read from the whole message and the new
            // logon's from the text after "New Logon:". A failed match gives an empty string.
            var newLogon = message is null ? null : Regex.Match(message, @"(?<=New Logon:)[\s\S]*", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value;
            var impersonationLevel = message is null ? null : Regex.Match(message, @"(?<=Impersonation Level:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value.Trim();

            // A null message gives null for every sub-object, because each MapTo… helper returns
            // null on null input. Date is read separately from TimeGenerated. A missing
            // TimeGenerated throws, and the caller catches that per event.
            return new LoginEventLog
            {
                ImpersonationLevel = impersonationLevel,
                Subject = MapToLoginEventLogSubject(message),
                /*Return information about the type of logon and Local System Administrators group membership.*/
                LoginInformation = MapToLoginEventLogLoginInformation(message),
                /*Stores information about the session created by the logon event.*/
                NewLogon = MapToLoginEventLogNewLogon(newLogon),
                ProcessInformation = MapToLoginEventLogProcessInformation(message),
                NetworkInformation = MapToLoginEventLogNetworkInformation(message),
                DetailedAuthenticationInformation = MapToLoginEventLogDetailedAuthenticationInformation(message),
                Date = ManagementDateTimeConverter.ToDateTime(managementObject["TimeGenerated"].ToString())
            };
        }

        /// <summary>
        /// Gets the last user logon time from the eventlog with <see cref="PsRunner"/>. Returns null if an exception occurs.
        /// </summary>
        /// <param name="target">The target.</param> <param name="credentials">The credentials.</param>
        /// <returns>The date and time of the last user logon. Returns null if an exception occurs.</returns>
        public UserLogon GetLastestUserLogon(string target = "localhost", List<SecureCredentials> credentials = null)
        {
            var cred = credentials ?? new List<SecureCredentials>();
            var userLogons = new List<UserLogon>();
            // Null credentials become an empty list, with no default account added.
            var result = PsRunner.ConnectAndExecute(target, cred, "powershell/userscanning/LastUserLogon.ps1");

            if (result is null)
            {
                return null;
            }

            foreach (PSObject item in result.Items)
            {
                try
                {
                    var user = MapToUserLogon(item);
                    // Unlike the full logon list, an entry is kept here even when its SID is
                    // empty.
                    if (!string.IsNullOrWhiteSpace(user.User))
                    {
                        userLogons.Add(user);
                    }
                }
                catch (Exception exception)
                {
                    Logger.LogSection(LogSection.UserScanning, LogLevel.Error, exception, $"Error casting 'PSObject' into 'UserLogon'", LoggingType.Text);
                }
            }

            // MaxBy is only called on a non-empty list. If every item was filtered out or failed
            // to map, null is returned.
            return userLogons.Count != 0 ? userLogons.MaxBy(x => x.Time) : null;
        }

        private static LoginEventLogDetailedAuthenticationInformation MapToLoginEventLogDetailedAuthenticationInformation(string message)
        {
            if (message is null)
            {
                return null;
            }

            return new LoginEventLogDetailedAuthenticationInformation
            {
                AuthenticationPackage = EmptyStringToNull(Regex.Match(message, @"(?<=Authentication Package:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                KeyLength = int.TryParse(Regex.Match(message, @"(?<=Key Length:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value, out var keyLengthResult) ? keyLengthResult : (int?) null,
                LogonProcess = EmptyStringToNull(Regex.Match(message, @"(?<=Logon Process:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                PackageName = EmptyStringToNull(Regex.Match(message, @"(?<=Package Name \(NTLM only\):\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                TransitedServices = EmptyStringToNull(Regex.Match(message, @"(?<=Transited Services:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
            };
        }

        private static LoginEventLogNetworkInformation MapToLoginEventLogNetworkInformation(string message)
        {
            if (message is null)
            {
                return null;
            }

            return new LoginEventLogNetworkInformation
            {
                SourceNetworkAddress = EmptyStringToNull(Regex.Match(message, @"(?<=Source Network Address:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                SourcePort = int.TryParse(Regex.Match(message, @"(?<=Source Port:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value, out var sourcePortResult) ? sourcePortResult : (int?) null,
                WorkstationName = EmptyStringToNull(Regex.Match(message, @"(?<=Workstation Name:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value)
            };
        }

        private static LoginEventLogProcessInformation MapToLoginEventLogProcessInformation(string message)
        {
            if (message is null)
            {
                return null;
            }

            return new LoginEventLogProcessInformation
            {
                ProcessId = EmptyStringToNull(Regex.Match(message, @"(?<=Process ID:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                ProcessName = EmptyStringToNull(Regex.Match(message, @"(?<=Process Name:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value)
            };
        }

        private static LoginEventLogNewLogon MapToLoginEventLogNewLogon(string message)
        {
            if (message is null)
            {
                return null;
            }

            return new LoginEventLogNewLogon
            {
                NewLogonAccountDomain = EmptyStringToNull(Regex.Match(message, @"(?<=Account Domain:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                NewLogonAccountName = EmptyStringToNull(Regex.Match(message, @"(?<=Account Name:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                NewLogonGuid = Guid.TryParse(Regex.Match(message, @"(?<=Logon GUID:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value.Trim(new char[] { '\n' }), out var newLogonGuidResult) ? newLogonGuidResult : (Guid?) null,
                NewLogonLinkedLogonId = EmptyStringToNull(Regex.Match(message, @"(?<=Linked Logon ID:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                NewLogonLogonId = EmptyStringToNull(Regex.Match(message, @"(?<=Logon ID:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                NewLogonNetworkAccountDomain = EmptyStringToNull(Regex.Match(message, @"(?<=Network Account Domain:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                NewLogonNetworkAccountName = EmptyStringToNull(Regex.Match(message, @"(?<=Network Account Name:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                NewLogonSecurityId = EmptyStringToNull(Regex.Match(message, @"(?<=Security ID:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value)
            };
        }

        private static LoginEventLogLoginInformation MapToLoginEventLogLoginInformation(string message)
        {
            if (message is null)
            {
                return null;
            }

            return new LoginEventLogLoginInformation
            {
                ElevatedToken = EmptyStringToBoolNull(Regex.Match(message, @"(?<=Elevated Token:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                LogonType = int.TryParse(Regex.Match(message, @"(?<=Logon Type:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value, out var logonTypeResult) ? logonTypeResult : (int?) null,
                RestrictedAdminMode = EmptyStringToBoolNull(Regex.Match(message, @"(?<=Restricted Admin Mode:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                VirtualAccount = EmptyStringToBoolNull(Regex.Match(message, @"(?<=Virtual Account:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
            };
        }

        private static LoginEventLogSubject MapToLoginEventLogSubject(string message)
        {
            if (message is null)
            {
                return null;
            }

            return new LoginEventLogSubject
            {
                SecurityId = EmptyStringToNull(Regex.Match(message, @"(?<=Security ID:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                LogonId = EmptyStringToNull(Regex.Match(message, @"(?<=Logon ID:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                AccountDomain = EmptyStringToNull(Regex.Match(message, @"(?<=Account Domain:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
                AccountName = EmptyStringToNull(Regex.Match(message, @"(?<=Account Name:\s)(.*)", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200)).Groups[0].Value),
            };
        }

        private static bool? EmptyStringToBoolNull(string value)
        {
            // The value must not be null, or Trim throws. Callers only pass Groups[0].Value,
            // which is never null. "%%1842" maps to true, "%%1843" to false, and anything else,
            // including an empty string, to null; surrounding whitespace is ignored.
            switch (value.Trim().ToLowerInvariant())
            {
                case "%%1842":
                    return true;
                case "%%1843":
                    return false;
                default:
                    return null;
            }
        }

        private static string EmptyStringToNull(string value)
        {
            // Trim runs before the whitespace check, so null input would throw. Callers only pass
            // match values, which are never null. A lone "-", such as " - ", is treated as absent,
            // the same as empty text; other values come back trimmed.
            if (value.Trim() == "-" || string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            return value.Trim();
        }

        /// <summary>
        /// Gets all the Win32_LogonSessions from wmi query 'ROOT\\CIMV2' Win32_LogonSession. Returns empty list if an exception occurs.
        /// </summary>
        /// <param name="managementScope">Required: A management scope instance, who is connected to the desired remote target.</param>
        /// <returns>A list of <see cref="WmiLogonSession"/>. Returns empty list if an exception occurs..</returns>
        public List<WmiLogonSession> GetLogonSessionsWithWmi(ManagementScope managementScope)
        {
            var logonSessionList = new List<WmiLogonSession>();

            try
            {
                var query = "SELECT * FROM Win32_LogonSession";

                using var managementObjectDisposer = new ManagementObjectDisposer();
                var enumerationOptions = new EnumerationOptions
                {
                    ReturnImmediately = true,
                    Rewindable = false,
                    Timeout = ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes()
                };
                foreach (ManagementBaseObject managementBaseObject in managementObjectDisposer.Get(query, managementScope, enumerationOptions))
                {
                    try
                    {
                        var wmiLogonSession = new WmiLogonSession
                        {
                            Date = ManagementDateTimeConverter.ToDateTime(managementBaseObject["StartTime"].ToString() ?? string.Empty),
                            LogonId = managementBaseObject["LogonId"].ToString(),
                        };

                        // Sessions without a LogonId cannot be joined with logged-on users, so
                        // they are skipped.
                        if (!string.IsNullOrWhiteSpace(wmiLogonSession.LogonId))
                        {
                            logonSessionList.Add(wmiLogonSession);
                        }

                    }
                    catch (Exception exception)
                    {

                        Logger.LogSection(LogSection.UserScanning, LogLevel.Error, exception, $"Error casting 'EventLog' to 'LoginEventLog'", LoggingType.Text);
                    }
                }

            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.UserScanning, LogLevel.Error, e, "Error querying 'Win32_NTLogEvent'", LoggingType.Text);
            }

            // Sessions read before a failure are still returned, sorted ascending.
            return logonSessionList.OrderBy(x => x.Date).ToList();
        }

        /// <summary>
        /// Gets all the Win32_LoggedOnUsers from wmi query 'ROOT\\CIMV2' Win32_LoggedOnUser. Returns empty list if an exception occurs.
        /// </summary>
        /// <param name="managementScope">Required: A management scope instance, who is connected to the desired remote target.</param>
        /// <returns>A list of <see cref="WmiUserLogon"/>. Returns empty list if an exception occurs..</returns>
        public List<WmiUserLogon> GetLoggedOnUsersWithWmi(ManagementScope managementScope)
        {
            var userLogonList = new List<WmiUserLogon>();
            try
            {
                const string query = "SELECT * FROM Win32_LoggedOnUser";

                using var managementObjectDisposer = new ManagementObjectDisposer();
                var enumerationOptions = new EnumerationOptions
                {
                    ReturnImmediately = true,
                    Rewindable = false,
                    Timeout = ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes()
                };
                foreach (ManagementBaseObject managementBaseObject in managementObjectDisposer.Get(query, managementScope, enumerationOptions))
                {
                    var antecendent = managementBaseObject["Antecedent"]?.ToString();
                    var dependent = managementBaseObject["Dependent"]?.ToString();

                    // The lazy capture takes the text between `Domain="` and the next quote.
                    // For example, `Name="user1",x="y"` gives `user1`. A failed match gives an
                    // empty string, not null, so such an entry is still kept as long as its
                    // LogonId was found.
                    var userdomain = antecendent != null ? Regex.Match(antecendent, @"(?<=Domain="")(.*?)(?="")", RegexOptions.None, TimeSpan.FromMilliseconds(200)).Groups[0].Value : null;
                    var username = antecendent != null ? Regex.Match(antecendent, @"(?<=Name="")(.*?)(?="")", RegexOptions.None, TimeSpan.FromMilliseconds(200)).Groups[0].Value : null;
                    var logonId = dependent != null ? Regex.Match(dependent, $@"(?<={nameof(WmiUserLogon.LogonId)}="")(.*?)(?="")", RegexOptions.None, TimeSpan.FromMilliseconds(200)).Groups[0].Value : null;

                    var userlogon = new WmiUserLogon
                    {
                        Userdomain = userdomain,
                        Username = username,
                        LogonId = logonId,
                    };

                    // LogonId is the join key with Win32_LogonSession, so entries without one are
                    // never added.
                    if (!string.IsNullOrWhiteSpace(userlogon.LogonId))
                    {
                        userLogonList.Add(userlogon);
                    }
                }
            }
            catch(Exception e)
            {
                Logger.LogSection(LogSection.UserScanning, LogLevel.Error, e, $"Error querying 'Win32_LoggedOnUser'", LoggingType.Text);
            }

            userLogonList = userLogonList.Where(x => x != null).ToList();

            return userLogonList;
        }

        private static UserLogon MapToUserLogon(PSObject item)
        {
            // The cast throws if Time is missing or is not a DateTime. Callers catch that per
            // item, so the item is skipped.
            var time = (DateTime) item.Properties["Time"].Value;

            return new UserLogon
            {
                Time = time,
                User = item.Properties["User"]?.Value?.ToString(),
                Ssid = item.Properties["SID"]?.Value?.ToString()
            };
        }
    }
}
