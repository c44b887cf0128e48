/*
 * Fetches Hyper-V and Windows Cluster event log entries from a remote host by running a PowerShell
 * script resource through PsRunner and turning each returned object into a log record. Both public
 * methods are iterators, so no connection is made until the caller starts enumerating, and the
 * caller's errors list is only updated during that enumeration. The single credential pair from
 * GetCredentials is disposed after the remote call, whether or not it threw. On a usable result
 * the errors list is cleared once every item has been read; otherwise a failure message is
 * appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using Ralvorix.PowerShell;
using Ralvorix.PowerShell.Execution;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Enums;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Windows.HyperVScanning
{
    public partial class HyperVManager : IHyperVManager
    {
        /// <summary> Returns the Credentials</summary>
        /// <returns>List of SecureCredentials</returns>
        private IEnumerable<SecureCredentials> GetCredentials(SystemCredential systemCred)
        {
            var username = string.Empty;
            var password = string.Empty;
            // All three values must be non-null to be used; otherwise both stay empty strings and
            // the call still proceeds with blank credentials.
            if (systemCred != null && systemCred.Username != null && systemCred.Password != null)
            {
                username = systemCred.Username;
                password = systemCred.Password;
            }
            else
            {
                Logger.LogSection(LogSection.HyperVManager, LogLevel.Info, "No credentials found in systemCreds");
            }

            // Exactly one pair is yielded, so callers that materialise this get a one-element
            // list.
            yield return new SecureCredentials(MyStrings.StringToSecureString(username),
                MyStrings.StringToSecureString(password));
        }

        /// <summary> Returns the HyperV logs </summary>
        /// <returns>List of HyperVLogs</returns>
        public IEnumerable<HyperVLog> GetHyperVLogs(string ipAddress, SystemCredential systemCredential, DateTime scanTime, List<string> errors, DateTime? pullLogsSince = null)
        {
            // ToList runs the iterator once, so the SecureCredentials instances handed to
            // ConnectAndExecute are the same ones disposed below.
            var creds = GetCredentials(systemCredential).ToList();

            if (!pullLogsSince.HasValue)
            {
                // Without an explicit start, logs go back 30 days from scanTime, not from the
                // current clock.
                pullLogsSince = scanTime.AddDays(-30);
            }

            // The start time is rendered with DateTime.ToString in the current culture and
            // replaces every {0} placeholder in the script text.
            var psCmd = Properties.Resources.Get_HyperV_Logs_For_Ralvorix.Replace("{0}", pullLogsSince.ToString());

            PsScriptResult result = null;

            var task = new PsRunner();
            try
            {
                Logger.LogSection(LogSection.HyperVConnect, LogLevel.Info, string.Format("Connecting to HyperV host"));

                result = task.ConnectAndExecute(ipAddress, creds, psCmd);

                // Select(x => true).Count() just counts the returned items; a null result or null
                // Items is reported as no logs.
                Logger.LogSection(LogSection.HyperVConnect, LogLevel.Info, "Connected to HyperV host. " + (result?.Items != null ? string.Format("Got status {0} and found {1} logs.", result.Status, result.Items.Select(x => true).Count()) : "No logs found."));
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.HyperVConnect, LogLevel.Error, ex, "Could not retrieve the HyperV event log!");
                Logger.LogSection(LogSection.HyperVConnect, LogLevel.Error, ex, ex.StackTrace);
                if (ex.InnerException != null)
                {
                    Logger.LogSection(LogSection.HyperVConnect, LogLevel.Error, ex, ex.InnerException.Message);
                    Logger.LogSection(LogSection.HyperVConnect, LogLevel.Error, ex, ex.InnerException.StackTrace);
                }
                // The exception is swallowed, so result stays null and the null branch below adds
                // a second error entry for the same failure.
                errors.Add("[HyperVManager]" + MyStrings.Left(ex.Message, 1800));
            }
            // Credentials are released before the items are read, since the remote call has
            // already finished by this point.
            creds.ForEach(x => x.Dispose());
            if (result == null)
            {
                errors.Add("(HyperVManager) Got NULL result from ConnectAndExecute() for system:" + systemCredential?.Name + ". This scanning target will be skipped temporarily.");
            }
            else
                switch (result.Status)
                {
                    // Success with items is processed; Timeout is processed too, but only when
                    // items exist and the error message contains authentication in any letter
                    // case. Every other status, or a null Items collection, falls through to
                    // default.
                    case PsTaskStatus.Success when result.Items != null:
                    case PsTaskStatus.Timeout when result.Items != null && result.ErrorMessage.ToLowerInvariant().Contains("authentication"):
                        foreach (var item in result.Items)
                        {
                            // Entries missing any of the four fields read below are skipped
                            // without logging, so the output can hold fewer records than the
                            // script returned.
                            if (item == null)
                                continue;

                            if (item.Members["TimeCreated"]?.Value == null)
                                continue;

                            if (item.Members["EventID"]?.Value == null)
                                continue;

                            if (item.Members["LevelDisplayName"]?.Value == null)
                                continue;

                            if (item.Members["Message"]?.Value == null)
                                continue;

                            // LastChanged takes the scan time rather than the event's own
                            // TimeCreated; EventId and EventTimeCreated go through Convert, which
                            // throws if a value cannot be converted.
                            yield return new HyperVLog()
                            {
                                EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                                EventId = Convert.ToInt32(item.Members["EventID"].Value),
                                EventLevelId = GetNtLogEventTypeId(item.Members["LevelDisplayName"].Value.ToString()),
                                NtlogMessage = new NtlogMessage() { Message = item.Members["Message"].Value.ToString() },
                                LastChanged = scanTime
                            };
                        }
                        // Clearing runs only when the consumer enumerates to the end, and it
                        // removes every entry in the list, including ones the caller added before
                        // this call.
                        errors.Clear();
                        break;
                    default:
                        // Failed statuses are logged at Info level and also added to errors for
                        // the caller.
                        Logger.LogSection(LogSection.HyperVConnect, LogLevel.Info, string.Format("Got status {0} with this error message '{1}'", result.Status, result.ErrorMessage));
                        errors.Add(string.Format("Got status {0} with this error message '{1}' , the tasklist failed!", result.Status, result.ErrorMessage));
                        break;
                }
        }

        /// <summary> Returns the Windows Cluster logs </summary>
        /// <returns>List of WindowsClusterLogs</returns>
        public IEnumerable<WindowsClusterLog> GetWindowsClusterEventLogs(string ipAddress, SystemCredential systemCredential, DateTime scanTime, List<string> errors, DateTime? pullLogsSince = null)
        {
            // Same flow as GetHyperVLogs, differing only in the script resource, log section,
            // lighter exception logging and error wording.
            var creds = GetCredentials(systemCredential).ToList();

            if (!pullLogsSince.HasValue)
            {
                pullLogsSince = scanTime.AddDays(-30);
            }

            var psCmd = Properties.Resources.Get_Windows_Cluster_Logs_For_Ralvorix.Replace("{0}", pullLogsSince.ToString());

            PsScriptResult result = null;

            var task = new PsRunner();
            try
            {
                Logger.LogSection(LogSection.HyperVManager, LogLevel.Info, string.Format("Connecting to HyperV host"));

                result = task.ConnectAndExecute(ipAddress, creds, psCmd);

                Logger.LogSection(LogSection.HyperVManager, LogLevel.Info, "Connected to HyperV host. " + (result?.Items != null ? string.Format("Got status {0} and found {1} logs.", result.Status, result.Items.Select(x => true).Count()) : "No logs found."));
            }
            catch (Exception ex)
            {
                Logger.LogSection(LogSection.HyperVManager, LogLevel.Error, ex, "Could not retrieve the Windows cluster event log!");
                errors.Add("[HyperVManager]" + MyStrings.Left(ex.Message, 1800));
            }

            creds.ForEach(x => x.Dispose());

            if (result == null)
            {
                // Unlike the Hyper-V variant, this message names the host address as well as the
                // system.
                errors.Add("[HyperVManager] Powershell task failed to run on host:" + ipAddress + " system:" + systemCredential?.Name + ". This scanning target will be skipped temporarily.");
            }
            else
                switch (result.Status)
                {
                    case PsTaskStatus.Success when result.Items != null:
                    case PsTaskStatus.Timeout when result.Items != null && result.ErrorMessage.ToLowerInvariant().Contains("authentication"):
                        foreach (var item in result.Items)
                        {
                            if (item == null)
                                continue;

                            if (item.Members["TimeCreated"]?.Value == null)
                                continue;

                            if (item.Members["EventID"]?.Value == null)
                                continue;

                            if (item.Members["LevelDisplayName"]?.Value == null)
                                continue;

                            if (item.Members["Message"]?.Value == null)
                                continue;

                            yield return new WindowsClusterLog()
                            {
                                EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                                EventId = Convert.ToInt32(item.Members["EventID"].Value),
                                EventLevelId = GetNtLogEventTypeId(item.Members["LevelDisplayName"].Value.ToString()),
                                NtlogMessage = new NtlogMessage() { Message = item.Members["Message"].Value.ToString() },
                                LastChanged = scanTime
                            };
                        }
                        // As above, this wipes the whole list only after full enumeration.
                        errors.Clear();
                        break;
                    default:
                        Logger.LogSection(LogSection.HyperVManager, LogLevel.Info, string.Format("Got status {0} with this error message '{1}'", result.Status, result.ErrorMessage));
                        errors.Add(string.Format("Got status {0} with this error message '{1}' , the tasklist failed!", result.Status, result.ErrorMessage));
                        break;
                }
        }
    }
}
