/*
 * Declares ways to find users and logons on a Windows target. They cover event log reads through
 * PowerShell, registry lookups of the current user and its SID, WMI logon sessions and logged-on
 * users, and login event logs with an optional date filter.
 */
using System;
using System.Management;
using System.Collections.Generic;
using Ralvorix.PowerShell;
using Ralvorix.Service.Domain.Users;
using Ralvorix.Service.Domain.WindowsCluster;


// ReSharper disable InconsistentNaming

namespace Ralvorix.Scanning.Windows.UserScanning
{
    public interface IUserScanner
    {
        /// <summary>
        /// The PowerShell-based calls default the target to "localhost" and take an optional list
        /// of SecureCredentials.
        /// </summary>
        List<UserLogon> GetUserLogonsFromEventlogWithPowershell(
            string target = "localhost",
            List<SecureCredentials> credentials = null);

        (string LoginDomain, string Username) GetUserFromRegistry(ManagementScope managementScope = null);

        string GetUserSsidFromRegistry(ManagementScope managementScope = null);

        /// <summary>
        /// A null ManagementScope is the default for this call and for the registry lookups above.
        /// </summary>
        List<WmiUserLogonSession> GetUserLogonsFromWmi(ManagementScope managementScope = null);

        List<LoginEventLog> GetUserLoginEventLogs(ManagementScope managementScope = null, DateTime? dateFilter = null);

        /// <summary>
        /// This call and the next one have no default, so the caller must pass a ManagementScope.
        /// </summary>
        List<WmiLogonSession> GetLogonSessionsWithWmi(ManagementScope managementScope);

        List<WmiUserLogon> GetLoggedOnUsersWithWmi(ManagementScope managementScope);

        UserLogon GetLastestUserLogon(
            string target = "localhost",
            List<SecureCredentials> credentials = null);
    }
}
