/*
 * Collects Hyper-V host and Windows cluster event-log entries from a remote asset. It fills a
 * cutoff date into a PowerShell script template, runs the script through PsRunner with credentials
 * built from a SystemCredential, and turns each returned object into a domain log record. Both
 * public methods are iterators, so nothing connects or runs until the caller starts enumerating.
 * Failures are reported by appending to the caller's errorMessages list instead of throwing. A
 * fully consumed successful result clears that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using Ralvorix.PowerShell;
using Ralvorix.Scanning.Windows.Helpers;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Constants;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Windows.HyperVScanning
{
    public partial class HyperVManager : IHyperVManager
    {
        public IEnumerable<HyperVLog> GetHyperVHostLogs(SystemCredential systemCredential, DateTime? overwriteMinDate, DateTime now, string assetName, List<string> errorMessages)
        {
            // GetCredentialsToWorkWith yields exactly one SecureCredentials, and ToList
            // materializes it so that the same instance is passed to the runner and later
            // disposed.
            var secureCredentials = GetCredentialsToWorkWith(systemCredential).ToList();

            if (overwriteMinDate == null)
            {
                // With no override, the query reaches back 30 days from now: a now of noon on some
                // day gives a cutoff of noon thirty days earlier.
                overwriteMinDate = now.AddDays(-30);
            }

            // The cutoff is turned into text with Wmi.WmiDateFormat before substitution, so the
            // script receives it in that format.
            var command =
                Scripts.WorkerPsScripts.HyperVCollectionPS.Replace(Scripts.Placeholders.DATE_PLACEHOLDER, overwriteMinDate.Value.ToString(Wmi.WmiDateFormat));

            PsScriptResult result = null;
            PsRunner runner = new PsRunner();
            try
            {
                Logger.LogSection(LogSection.HYPERV_HOST_NTLOG, LogLevel.DEBUG, @"Query HyperV for logs");
                result = runner.ConnectAndExecute(assetName, secureCredentials, command);
                Logger.LogSection(LogSection.HYPERV_HOST_NTLOG, LogLevel.DEBUG, "Result is: " + (result?.Items != null ? $"scan status: {result.Status}, logs found: {result.Items.Select(i => i.Members["MESSAGE_TEXT"]?.Value != null).Count()}" : "no items"));
            }
            catch (Exception e)
            {
                // Exceptions are swallowed after logging, so result stays null and the null branch
                // below adds a second entry to errorMessages.
                Logger.LogSection(LogSection.HYPERV_HOST_NTLOG, LogLevel.WARN, e, "Failed to query HyperV logs");
                Logger.LogSection(LogSection.HYPERV_HOST_NTLOG, LogLevel.WARN, e, e.StackTrace);
                Logger.LogSection(LogSection.HYPERV_HOST_NTLOG, LogLevel.WARN, e, e.InnerException?.Message);
                Logger.LogSection(LogSection.HYPERV_HOST_NTLOG, LogLevel.WARN, e, e.InnerException?.StackTrace);
                // The exception message goes through MyStrings.Left with a limit of 1800 before it
                // is stored.
                errorMessages.Add("Failed to find HyperV log: " + MyStrings.Left(e.Message, 1800));
            }

            // Runs whether the call succeeded or threw, because the catch above does not rethrow.
            secureCredentials.ForEach(c => c.Dispose());

            // Nothing is yielded here, so the caller sees an empty sequence and reads the reason
            // from errorMessages.
            if (result == null)
            {
                errorMessages.Add("Command is not valid for credential: " +
                           systemCredential?.Name + ". There was no result.");
                yield break;
            }
            else if (result.Items != null && (result.Status == PsTaskStatus.OK || (result.Status == PsTaskStatus.InternalError && (result.ErrorMessage.ToLowerInvariant().Contains("without any messages"))))) // for this type of scan, the 'no messages' error means there are no logs
            {
                // The loop is reached only when Items is non-null; a matched "without any
                // messages" error may still carry an empty Items, which yields nothing.
                foreach (var item in result.Items)
                {
                    // Items that are null, or that lack a value for any of the four members read
                    // below, are skipped silently rather than reported.
                    if (item == null)
                    {
                        continue;
                    }

                    if (item.Members["TIME_CREATED"]?.Value == null)
                    {
                        continue;
                    }

                    if (item.Members["ID"]?.Value == null)
                    {
                        continue;
                    }

                    if (item.Members["LEVEL_ID"]?.Value == null)
                    {
                        continue;
                    }

                    if (item.Members["MESSAGE_TEXT"]?.Value == null)
                    {
                        continue;
                    }

                    // Convert.ToDateTime and Convert.ToInt32 throw on values they cannot parse,
                    // and such an exception surfaces in the caller's enumeration and ends it.
                    yield return new HyperVLog
                    {
                        EventTimeCreated = Convert.ToDateTime(item.Members["TIME_CREATED"].Value),
                        EventId = Convert.ToInt32(item.Members["ID"].Value),
                        EventLevelId = GetLogLevel(item.Members["LEVEL_ID"].Value.ToString()),
                        NtlogMessage = new NtlogMessage { Message = item.Members["MESSAGE_TEXT"].Value.ToString() },
                        LastChanged = now
                    };
                }
                // Runs only after the caller has enumerated every item. It also removes any
                // entries the caller put in the list before this call.
                errorMessages.Clear();
            }
            else
            {
                // Any other status, or an OK status with null Items, lands here and yields
                // nothing.
                Logger.LogSection(LogSection.HYPERV_HOST_NTLOG, LogLevel.DEBUG, $"Scan returned scan status {result.Status} and an error message {result.ErrorMessage}");
                errorMessages.Add($"Failed win HyperV collection with ScanStatus {result.Status} and message '{result.ErrorMessage}'");
            }
        }

        /// <summary>
        /// Follows the same flow as GetHyperVHostLogs but runs the cluster script and logs under
        /// CLUSTER_NTLOG. Its catch logs only the exception itself, the text it adds to
        /// errorMessages still names HyperV, and its null-result message also names the asset.
        /// </summary>
        public IEnumerable<WindowsClusterLog> GetWindowsClusterLogs(SystemCredential systemCredential, DateTime? overwriteMinDate, DateTime now, string assetName, List<string> errorMessages)
        {
            var secureCredentials = GetCredentialsToWorkWith(systemCredential).ToList();

            if (overwriteMinDate == null)
            {
                overwriteMinDate = now.AddDays(-30);
            }

            var command =
                Scripts.WorkerPsScripts.WindowsClusterHyperVCollectionPS.Replace(Scripts.Placeholders.DATE_PLACEHOLDER, overwriteMinDate.Value.ToString(Wmi.WmiDateFormat));

            PsScriptResult result = null;
            PsRunner runner = new PsRunner();
            try
            {
                Logger.LogSection(LogSection.CLUSTER_NTLOG, LogLevel.DEBUG, $@"Query for Windows Cluster logs");
                result = runner.ConnectAndExecute(assetName, secureCredentials, command);
                Logger.LogSection(LogSection.CLUSTER_NTLOG, LogLevel.DEBUG, "Result is: " + (result?.Items != null ? $"scan status: {result.Status}, logs found: {result.Items.Select(i => i.Members["MESSAGE_TEXT"]?.Value != null).Count()}" : "no items"));
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.CLUSTER_NTLOG, LogLevel.WARN, e, "Failed to query Windows Cluster logs");
                errorMessages.Add("Failed to find HyperV log: " + MyStrings.Left(e.Message, 1800));
            }

            // Disposal happens before any item is yielded, so the credentials are released even if
            // the caller stops enumerating early.
            secureCredentials.ForEach(c => c.Dispose());

            if (result == null)
            {
                errorMessages.Add("Command is not valid for asset: " +
                           assetName + ", for credential: " + systemCredential?.Name +
                           ". There was no result.");
                yield break;
            }
            else if (result.Items != null && (result.Status == PsTaskStatus.OK || (result.Status == PsTaskStatus.InternalError && (result.ErrorMessage.ToLowerInvariant().Contains("without any messages"))))) // for this type of scan, the 'no messages' error means there are no logs
            {
                foreach (var item in result.Items)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    if (item.Members["TIME_CREATED"]?.Value == null)
                    {
                        continue;
                    }

                    if (item.Members["ID"]?.Value == null)
                    {
                        continue;
                    }

                    if (item.Members["LEVEL_ID"]?.Value == null)
                    {
                        continue;
                    }

                    if (item.Members["MESSAGE_TEXT"]?.Value == null)
                    {
                        continue;
                    }

                    yield return new WindowsClusterLog
                    {
                        EventTimeCreated = Convert.ToDateTime(item.Members["TIME_CREATED"].Value),
                        EventId = Convert.ToInt32(item.Members["ID"].Value),
                        EventLevelId = GetLogLevel(item.Members["LEVEL_ID"].Value.ToString()),
                        NtlogMessage = new NtlogMessage { Message = item.Members["MESSAGE_TEXT"].Value.ToString() },
                        LastChanged = now
                    };
                }
                // As in the host method, this line is skipped if the caller abandons enumeration,
                // so earlier entries then remain in the list.
                errorMessages.Clear();
            }
            else
            {
                Logger.LogSection(LogSection.CLUSTER_NTLOG, LogLevel.DEBUG, $"Cluster scan returned scan status {result.Status} and an error message {result.ErrorMessage}");
                errorMessages.Add($"Failed win HyperV collection with ScanStatus {result.Status} and message '{result.ErrorMessage}'");
            }
        }

        /// <summary>
        /// Both public methods call this, so it always yields exactly one SecureCredentials, which
        /// the caller owns and must dispose.
        /// </summary>
        private IEnumerable<SecureCredentials> GetCredentialsToWorkWith(SystemCredential localSystemCredential)
        {
            string username = string.Empty;
            string password = string.Empty;
            // If the credential is null, or its username or password is null, both fields stay
            // empty strings, so the runner receives empty credentials instead of null.
            if (localSystemCredential != null && localSystemCredential.Username != null && localSystemCredential.Password != null)
            {
                username = localSystemCredential.Username;
                password = localSystemCredential.Password;
            }
            else
            {
                // The message is logged under CLUSTER_NTLOG even when the Hyper-V host method is
                // the caller.
                Logger.LogSection(LogSection.CLUSTER_NTLOG, LogLevel.DEBUG,
                    LogResources.InsufficientCredentials);
            }

            yield return new SecureCredentials(username.StringToSecureString(), password.StringToSecureString());
        }
    }
}
