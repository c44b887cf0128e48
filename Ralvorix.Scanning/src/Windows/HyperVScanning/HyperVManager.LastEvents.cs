/*
 * Reads recent Hyper-V event log entries from a host through PowerShell and turns each complete
 * record into a log object stamped with the scan time. Both public methods are lazy iterators, so
 * no script runs and the caller's error list is untouched until enumeration starts. Each method
 * uses a window of the last 30 days when no previous run time is given, then runs a script. A
 * missing or failed result adds a message to the error list and ends the sequence. Otherwise each
 * record carrying TimeCreated, Id, Level and Message is mapped, and the error list is cleared only
 * once enumeration reaches the end.
 */
using Ralvorix.PowerShell;
using Ralvorix.Scanning.Windows.Types.Scanners;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.ContentProvider;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Scanning.Windows.HyperVScanning
{
    public partial class HyperVManager : IHyperVManager
    {
        /// <summary>
        /// The script runs through RunLastHyperVEventsScriptFailed; when it returns true the
        /// sequence ends empty and this method adds no message of its own.
        /// </summary>
        public IEnumerable<WindowsClusterLog> GetLastHyperVEvents(string assetName, SystemCredential windowsCredential, DateTime? lastRun, DateTime scanTime, List<string> error)
        {
            // Always a one-element list, holding an empty username and password when the supplied
            // credential is incomplete.
            List<SecureCredentials> powershellCredentials = GetCertificatesCredentials(windowsCredential).ToList();

            // A scan at noon with no previous run therefore reads events from noon thirty days
            // earlier.
            lastRun = lastRun ?? scanTime.AddDays(-30);

            if (RunLastHyperVEventsScriptFailed(assetName, lastRun.Value, error, powershellCredentials, out PsScriptResult psScriptResult))
            {
                yield break;
            }

            if (psScriptResult is null)
            {
                error.Add("Scanning FAILED: No results of Powershell script for asset " + assetName + " with credential " + windowsCredential?.Name + ".");
                yield break;
            }

            // A result passes only when Items is non-null and the status is Success, or Error with
            // a message containing "event log was not found" in any letter case. In that last case
            // the items are still iterated, so a host without the log is not reported as a
            // failure.
            if (psScriptResult.Items is null || (psScriptResult.Status != PsTaskStatus.Success && (psScriptResult.Status != PsTaskStatus.Error ||
                                                                                          !psScriptResult.ErrorMessage.ToLowerInvariant().Contains("event log was not found"))))
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.Error, string.Format("Scanning FAILED: Powershell got : {0} and message: {1}.", psScriptResult.Status, psScriptResult.ErrorMessage));
                error.Add(string.Format("Scanning FAILED: Powershell got : {0} and message: {1}.", psScriptResult.Status, psScriptResult.ErrorMessage));
                yield break;
            }

            foreach (var item in psScriptResult.Items)
            {
                if (item is null)
                    continue;

                // Records missing any of the four fields are skipped without a message, so fewer
                // objects can be yielded than Items holds.
                if (item.Members["TimeCreated"]?.Value == null)
                    continue;
                if (item.Members["Id"]?.Value == null)
                    continue;
                if (item.Members["Level"]?.Value == null)
                    continue;
                if (item.Members["Message"]?.Value == null)
                    continue;

                yield return new WindowsClusterLog
                {
                    EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                    EventId = Convert.ToInt32(item.Members["Id"].Value),
                    EventLevelId = GetEventLevel(item.Members["Level"].Value.ToString()),
                    NtlogMessage = new NtlogMessage() { Message = item.Members["Message"].Value.ToString() },
                    LastChanged = scanTime
                };
            }
            // Reached only when the caller enumerates to the end, and it empties the whole list,
            // including entries added before this call.
            error.Clear();
        }

        /// <summary>
        /// Yields exactly one credential pair. If the credential, its username or its password is
        /// null, it logs an error and yields empty strings rather than throwing.
        /// </summary>
        private static IEnumerable<SecureCredentials> GetCertificatesCredentials(SystemCredential certificate)
        {
            string username = string.Empty;
            string password = string.Empty;

            if (certificate != null && certificate.Username != null && certificate.Password != null)
            {
                username = certificate.Username;
                password = certificate.Password;
            }
            else
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.Error, "Windows Credentials are not correctly set.");
            }

            yield return new SecureCredentials(MyStrings.StringToSecureString(username), MyStrings.StringToSecureString(password));
        }

        /// <summary>
        /// Follows the same flow as GetLastHyperVEvents, but it builds its own script for the VMMS
        /// admin log, runs it through RunHyperVLogScript with the asset domain and logs failures
        /// under the Hyper-V section.
        /// </summary>
        public IEnumerable<HyperVLog> GetLastHyperVEventsLog(DateTime? lastRun, DateTime scanTime, string computerName, AssetDomain windowsClient, List<string> error)
        {
            if (!lastRun.HasValue)
            {
                lastRun = scanTime.AddDays(-30);
            }

            // The start time is written into the script text as year-month-day, e.g. 5 March 2024
            // 14:00 becomes "2024-03-05 14:00:00".
            string script = "Get-WinEvent -FilterHashtable @{ LogName = 'Microsoft-Windows-Hyper-V-VMMS-Admin'; StartTime = '[StartTime]' }"
                .Replace("[StartTime]", lastRun.Value.ToString("yyyy-MM-dd HH:mm:ss"));

            PsScriptResult psScriptResult = RunHyperVLogScript(computerName, windowsClient, error, script);

            if (psScriptResult is null)
            {
                error.Add("Scanning FAILED: No results of Powershell script for asset " + windowsClient.Name + ".");
                yield break;
            }

            // Uses the same acceptance rule as GetLastHyperVEvents: a missing log counts as
            // success, while any other error or null Items fails.
            if (psScriptResult.Items is null || (psScriptResult.Status != PsTaskStatus.Success && (psScriptResult.Status != PsTaskStatus.Error ||
                                                                                          !psScriptResult.ErrorMessage.ToLowerInvariant().Contains("event log was not found"))))
            {
                Logger.LogSection(LogSection.Hyper_V, LogLevel.Error, string.Format("Scanning FAILED: Powershell got : {0} and message: {1}.", psScriptResult.Status, psScriptResult.ErrorMessage));
                error.Add(string.Format("Scanning FAILED: Powershell got : {0} and message: {1}.", psScriptResult.Status, psScriptResult.ErrorMessage));
                yield break;
            }

            foreach (var item in psScriptResult.Items)
            {
                if (item is null)
                    continue;

                if (item.Members["TimeCreated"]?.Value == null)
                    continue;
                if (item.Members["Id"]?.Value == null)
                    continue;
                if (item.Members["Level"]?.Value == null)
                    continue;
                if (item.Members["Message"]?.Value == null)
                    continue;

                yield return new HyperVLog
                {
                    EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                    EventId = Convert.ToInt32(item.Members["Id"].Value),
                    EventLevelId = GetEventLevel(item.Members["Level"].Value.ToString()),
                    NtlogMessage = new NtlogMessage() { Message = item.Members["Message"].Value.ToString() },
                    LastChanged = scanTime
                };
            }
            // As above, this is cleared only after full enumeration, and it wipes everything in
            // the list.
            error.Clear();
        }
    }
}
