/*
 * Reads Windows event log entries from a host through PowerShell and turns them into cluster or
 * Hyper-V log records. Collection starts at the last processed date or, when none is given, 30
 * days before the current date. Both public methods are iterators, so no scan runs until the
 * caller enumerates them. Each one checks the script result, skips entries missing any of the four
 * selected fields, maps the level name through GetStatusId and stamps every record with the
 * current date. Errors are appended to the caller's exceptions list, which is cleared only once
 * enumeration reaches the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.PowerShell;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Windows.HyperVScanning
{
    public partial class HyperVManager : IHyperVManager
    {
        #region Public Methods

        public IEnumerable<WindowsClusterLog> GetClusterLog(SystemCredential credential, DateTime? lastProcessedLogDate, DateTime currentDate, string hostname, List<string> exceptions)
        {
            // Materialises the single credential pair from GetSecureCredentials; a missing
            // username or password becomes empty secure strings rather than an error.
            List<SecureCredentials> secureCredentials = GetSecureCredentials(credential).ToList();

            //If no date is supplied, get the last 30 days.
            lastProcessedLogDate = lastProcessedLogDate ?? currentDate.AddDays(-30);

            // A true result ends the sequence empty, without adding to or clearing exceptions; a
            // false result leaves psScriptResult to be checked below.
            if (TryScanWindowsClusterHyperVLogWinwsdom(hostname, lastProcessedLogDate.Value, exceptions, secureCredentials, out PsScriptResult psScriptResult))
                yield break;

            if (psScriptResult == null)
            {
                exceptions.Add($"Null Data Received for target - {hostname} using credential {credential?.Name} - PS Result is null so we can't process it.");
                yield break;
            }

            // && binds tighter than ||, so the result is rejected when Items is null, or when the
            // status is neither Success nor a Faulted status whose message contains "timeout" in
            // any case; for example, Faulted with "Operation Timeout" still goes on to read
            // whatever Items came back.
            if (psScriptResult.Items == null || psScriptResult.Status != PsTaskStatus.Success && (psScriptResult.Status != PsTaskStatus.Faulted || !psScriptResult.ErrorMessage.ToLowerInvariant().Contains("timeout")))
            {
                Logger.LogSection(LogSection.DeviceScan, LogLevel.Critical, $"PsScriptResult has a status of {psScriptResult.Status}  and an error of {psScriptResult.ErrorMessage}.");
                exceptions.Add($"PS status is {psScriptResult.Status} and exception is {psScriptResult.ErrorMessage}");
                yield break;
            }

            foreach (var item in psScriptResult.Items)
            {
                if (item == null)
                    continue;

                // Entries lacking any of the four selected properties are skipped silently rather
                // than reported.
                if (item.Members["TimeCreated"]?.Value == null)
                    continue;

                if (item.Members["Id"]?.Value == null)
                    continue;

                if (item.Members["LevelDisplayName"]?.Value == null)
                    continue;

                if (item.Members["Message"]?.Value == null)
                    continue;

                // Convert.ToDateTime and Convert.ToInt32 throw on values they cannot convert,
                // which ends the enumeration before exceptions is cleared.
                yield return new WindowsClusterLog
                {
                    EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                    EventId = Convert.ToInt32(item.Members["Id"].Value),
                    EventLevelId = GetStatusId(item.Members["LevelDisplayName"].Value.ToString()),
                    NtlogMessage = new NtlogMessage { Message = item.Members["Message"].Value.ToString() },
                    LastChanged = currentDate,
                };
            }
            // Runs only when the caller enumerates to the end, and empties the whole list,
            // including entries that were already in it before this call.
            exceptions.Clear();

        }

        public IEnumerable<HyperVLog> GetHyperVLog(DateTime? lastProcessedLogDate, DateTime currentDate, string hostname, SystemCredential credential, List<string> exceptions)
        {
            //If no date is supplied, get the last 30 days.
            if (!lastProcessedLogDate.HasValue)
                lastProcessedLogDate = currentDate.AddDays(-30);

            // The wildcard log name covers every Hyper-V event log; the placeholder is filled
            // below with the start date.
            const string query = @"Get-WinEvent -ComputerName localhost -FilterHashtable @{LogName='Microsoft-Windows-Hyper-V-*'; StartTime='<<LastProcessedEntryDate>>'} |
Select-Object -Property TimeCreated, Id, LevelDisplayName, Message";
            // The round-trip "o" format writes the full date, time and fractional seconds, plus an
            // offset when the DateTime kind carries one.
            var modifiedQuery = query.Replace("<<LastProcessedEntryDate>>", lastProcessedLogDate.Value.ToString("o"));
            // Unlike GetClusterLog, the credential is handed to the scan call as is rather than
            // first turned into secure strings.
            var psScriptResult = ScanWinwsdomHyperVLogPowerShell(hostname, credential, exceptions, modifiedQuery);

            if (psScriptResult == null)
            {
                exceptions.Add($"Null Data Received for target using credential {credential?.Name} - PS Result is null so we can't process it.");
                yield break;
            }

            // Same acceptance rule as in GetClusterLog, but failures are logged under the
            // activity-log section.
            if (psScriptResult.Items == null || psScriptResult.Status != PsTaskStatus.Success && (psScriptResult.Status != PsTaskStatus.Faulted || !psScriptResult.ErrorMessage.ToLowerInvariant().Contains("timeout")))
            {
                Logger.LogSection(LogSection.ActivityLog, LogLevel.Critical, $"PsScriptResult has a status of {psScriptResult.Status}  and an error of {psScriptResult.ErrorMessage}.");
                exceptions.Add($"PS status is {psScriptResult.Status} and exception is {psScriptResult.ErrorMessage}");
                yield break;
            }

            foreach (var item in psScriptResult.Items)
            {
                if (item == null)
                    continue;

                if (item.Members["TimeCreated"]?.Value == null)
                    continue;

                if (item.Members["Id"]?.Value == null)
                    continue;

                if (item.Members["LevelDisplayName"]?.Value == null)
                    continue;

                if (item.Members["Message"]?.Value == null)
                    continue;

                yield return new HyperVLog
                {
                    EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                    EventId = Convert.ToInt32(item.Members["Id"].Value),
                    EventLevelId = GetStatusId(item.Members["LevelDisplayName"].Value.ToString()),
                    NtlogMessage = new NtlogMessage { Message = item.Members["Message"].Value.ToString() },
                    LastChanged = currentDate
                };
            }
            exceptions.Clear();
        }
        #endregion

        #region Private Methods


        /// <summary>
        /// Always yields exactly one pair; when credential, its Username or its Password is null,
        /// both values fall back to empty strings and a critical entry is logged.
        /// </summary>
        private static IEnumerable<SecureCredentials> GetSecureCredentials(SystemCredential credential)
        {
            var username = string.Empty;
            var password = string.Empty;

            if (credential != null && credential.Username != null && credential.Password != null)
            {
                username = credential.Username;
                password = credential.Password;
            }
            else
            {
                Logger.LogSection(LogSection.DeviceScan, LogLevel.Critical, "Scan Target Does not Have a Username or Password. This Will Likely Fail. Returning Empty Strings");
            }
            yield return new SecureCredentials(username.StringToSecureString(), password.StringToSecureString());
        }

        /// <summary>
        /// Maps an event's level display name to the Windows event level, e.g. "Error" gives 2;
        /// an unknown name gives 0.
        /// </summary>
        private static int GetStatusId(string levelDisplayName)
        {
            // Lower-casing first makes the match case-insensitive, so "WARNING" and "Warning" both
            // give 3.
            switch (levelDisplayName.ToLowerInvariant())
            {
                case "critical":
                    return 1;
                case "error":
                    return 2;
                case "warning":
                    return 3;
                case "information":
                    return 4;
                case "verbose":
                    return 5;
                default:
                    return 0;
            }
        }

        #endregion

    }
}
