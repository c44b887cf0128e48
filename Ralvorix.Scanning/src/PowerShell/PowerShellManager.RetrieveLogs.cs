/*
 * Pulls Windows cluster and Hyper-V event log entries by running a PowerShell query through
 * PsRunner, with the start of the time window written into the script as a timestamp. Each
 * retrieval method builds one SecureCredentials set, runs the query, and disposes the credentials.
 * It then either records a failure in its own error list and stops, or streams mapped log objects.
 * All three methods are iterators, so no work happens until the caller enumerates them.
 */
using Ralvorix.PowerShell;
using Ralvorix.Scanning.PowerShell.Queries.Place;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.AD.Controllers;
using Ralvorix.Service.Domain.AD.DataProxies.AD;
using Ralvorix.Service.Domain.EWS;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.Utilities;
using Ralvorix.Service.Domain.QueryParams;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Domain.WSUS;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Logging;
using Ralvorix.Service.Utilities.Strings;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Management.Automation;

namespace Ralvorix.Scanning.PowerShell
{
    public partial class PowerShellManager : IPowerShellManager
    {
        /// <summary>
        /// Always yields exactly one credential pair; if the username or the password is null, both
        /// fall back to empty strings, so a username without a password is dropped too.
        /// </summary>
        private static IEnumerable<SecureCredentials> RetrieveCredentials(SystemCredential credential)
        {
            // use given credentials if provided; otherwise, use the @localhost credentials
            string username = string.Empty;
            string password = string.Empty;
            if (credential != null && credential.Username != null && credential.Password != null)
            {
                username = credential.Username;
                password = credential.Password;
            }
            else
                Logging.LogSection(LogSection.PowerShell, LogLevel.Debug, $"Credentials not supplied; defaulting to @localhost credentials.");

            yield return new SecureCredentials(
                username.StringToSecureString(),
                password.StringToSecureString());
        }

        #region Windows Cluster
        public IEnumerable<WindowsClusterLog> RetrieveWindowsClusterLogs(string clusterNode, SystemCredential credential, DateTime? lastChanged)
        {
            // ToList runs the iterator once, so the same instances reach PsRunner and are later
            // disposed in the finally block.
            var credentials = RetrieveCredentials(credential).ToList();

            // Without a caller value the window starts 30 days before the manager's LastChanged;
            // noon on day 31 of a month gives noon on day 1 of that month.
            if (lastChanged == null)
                lastChanged = LastChanged.AddDays(-30);

            // The placeholder is swapped for a 24-hour timestamp with milliseconds, such as
            // "2000-01-31 13:05:09.250" for 1:05:09.25 PM.
            string sql = GetWindowsClusterEvents.ExecCmd
                .Replace(GetWindowsClusterEvents.ExecCmdParam, lastChanged.Value.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            PsScriptResult results = null;
            PsRunner pr = new PsRunner();
            try
            {
                Logging.LogSection(LogSection.PowerShell, LogLevel.Debug, $"Windows Cluster Executing PowerShell");
                results = pr.ConnectAndExecute(clusterNode, credentials, sql);
                // Select does not filter, so the logged count equals the number of returned items.
                Logging.LogSection(LogSection.PowerShell, LogLevel.Debug, $"Windows Cluster Results of execute: {(results != null && results.Items != null ? string.Format("{0}|{1}|", results.Status, results.Items.Select(m => (ContainsQueryResult(m))).Count()) : "Null results")}");
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.PowerShell, LogLevel.Warning, ex, "Failed to run PowerShell command");
                // The message is cut to 1800 characters; results stays null, so the null check
                // below adds a second entry for the same failure.
                wcErrorList.Add($"PsRunner Exception: {MyStrings.Left(ex.Message, 1800)}");
            }
            finally
            {
                // Runs on success and on exception, so the secure strings are released before any
                // result is read.
                credentials.ForEach(m => m.Dispose());
            }

            if (results == null)
            {
                // The credential name is empty here when no credential was given, as
                // RetrieveCredentials allows null.
                this.wcErrorList.Add($"Could not determine Powershell status from node: {clusterNode}. Make sure powershell can connect to this node and that you are using the correct credentials related to the task. (use the id of this item to check for more information in the trace:{credential?.Name})");
                yield break;
            }

            // Items must be non-null, and the status must be ExecuteSuccess or SessionNotAvailable
            // with a message containing "access is denied" in any letter case; any other status is
            // recorded and yields nothing.
            if (results.Items == null || (results.Status != PsTaskStatus.ExecuteSuccess && (results.Status != PsTaskStatus.SessionNotAvailable || !results.ErrorMessage.ToLowerInvariant().Contains("access is denied"))))
            {
                Logging.LogSection(LogSection.PowerShell, LogLevel.Debug, $"PowerShell Response Status: {results.Status} | {results.ErrorMessage}");
                this.wcErrorList.Add($"PowerShell Response Status: {results.Status} | {results.ErrorMessage}");
                yield break;
            }

            foreach (var item in results.Items)
            {
                // A row missing any of the four fields read below is skipped rather than partly
                // mapped.
                if (item.Members["TimeCreated"].Value == null || item.Members["Id"].Value == null || item.Members["LevelDisplayName"].Value == null
                    || item.Members["Message"].Value == null)
                    continue;

                yield return new WindowsClusterLog
                {
                    EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                    EventId = Convert.ToInt32(item.Members["Id"].Value),
                    EventLevelId = MapLevelToInt((item.Members["LevelDisplayName"].Value).ToString()),
                    NtlogMessage = new NtlogMessage { Message = (item.Members["Message"].Value).ToString() },
                    LastChanged = LastChanged
                };
            }

            // Reached only if the caller enumerates to the end; it then removes entries left from
            // earlier calls, since a failure in this call stops before here.
            wcErrorList.Clear();
        }
        #endregion

        #region HyperV
        /// <summary>
        /// Follows the same steps as the cluster method, but targets the local host and writes to
        /// the HyperV log section and its own error list.
        /// </summary>
        public IEnumerable<HyperVLog> RetrieveHyperVLogs(SystemCredential credential, DateTime? lastChanged)
        {
            var credentials = RetrieveCredentials(credential).ToList();

            if (lastChanged == null)
                lastChanged = LastChanged.AddDays(-30);

            string sql = GetHyperVEvents.ExecCmd
                .Replace(GetHyperVEvents.ExecCmdParam, lastChanged.Value.ToString("yyyy-MM-dd HH:mm:ss.fff"));

            PsScriptResult results = null;
            PsRunner pr = new PsRunner();
            try
            {
                Logging.LogSection(LogSection.HyperV, LogLevel.Debug, $"HyperV Executing PowerShell");
                // The target is always the local host's name, so Hyper-V events are read from this
                // machine only.
                results = pr.ConnectAndExecute(this.LocalHost.Name, credentials, sql);
                Logging.LogSection(LogSection.HyperV, LogLevel.Debug, $"HyperV Results of execute: {(results != null && results.Items != null ? string.Format("{0}|{1}|", results.Status, results.Items.Select(m => (ContainsQueryResult(m))).Count()) : "Null results")}");
            }
            catch (Exception ex)
            {
                Logging.LogSection(LogSection.HyperV, LogLevel.Warning, ex, "HyperV Failed to run PowerShell command");
                hyperVErrorList.Add($"PsRunner Exception: {MyStrings.Left(ex.Message, 1800)}");
            }
            finally
            {
                credentials.ForEach(m => m.Dispose());
            }

            if (results == null)
            {
                this.hyperVErrorList.Add($"Could not determine Powershell status from node:{this.LocalHost.Name} . Make sure powershell can connect to this node and that you are using the correct credentials related to the task. (use the id of this item to check for more information in the trace:{credential?.Name})");
                yield break;
            }

            // Same acceptance rule as for cluster results: success, or an unavailable session
            // whose error says access is denied.
            if (results.Items == null || (results.Status != PsTaskStatus.ExecuteSuccess && (results.Status != PsTaskStatus.SessionNotAvailable || !results.ErrorMessage.ToLowerInvariant().Contains("access is denied"))))
            {
                Logging.LogSection(LogSection.HyperV, LogLevel.Debug, $"HyperV PowerShell Response Status: {results.Status} | {results.ErrorMessage}");
                this.hyperVErrorList.Add($"PowerShell Response Status: {results.Status} | {results.ErrorMessage}");
                yield break;
            }

            foreach (var item in results.Items)
            {
                // Rows lacking a time, id, level name or message are skipped.
                if (item.Members["TimeCreated"].Value == null || item.Members["Id"].Value == null || item.Members["LevelDisplayName"].Value == null
                    || item.Members["Message"].Value == null)
                    continue;

                yield return new HyperVLog
                {
                    EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                    EventId = Convert.ToInt32(item.Members["Id"].Value),
                    EventLevelId = MapLevelToInt((item.Members["LevelDisplayName"].Value).ToString()),
                    NtlogMessage = new NtlogMessage { Message = (item.Members["Message"].Value).ToString() },
                    LastChanged = LastChanged
                };
            }

            // Clears earlier Hyper-V errors only once every row has been yielded; stopping
            // enumeration early leaves the list as it was.
            hyperVErrorList.Clear();
        }
        #endregion
    }
}
