/*
 * Turns remote PowerShell event-log results for a scanned server into WindowsClusterLog and
 * HyperVLog records. Both public methods default a missing start date to 30 days before
 * currentDate and issue one request. They treat a null result, null Items or an unaccepted status
 * as failure: they write an error line into the caller's logs list and yield nothing. Otherwise
 * each complete item becomes one record stamped with currentDate. Both methods are iterators, so
 * no request runs until the caller enumerates, and the logs list is cleared only once every record
 * has been read.
 */
using System;
using System.Collections;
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
    /// <summary>
    /// Class to query information from the Hyper-V domain
    /// </summary>
    public partial class HyperVManager : IHyperVManager
    {
        /// <summary>
        /// Yields exactly one credential pair; because the method is an iterator, the error log
        /// only fires when the sequence is enumerated.
        /// </summary>
        private static IEnumerable<SecureCredentials> GetSecureCredentials(SystemCredential domainCredenials)
        {
            var dCred = string.Empty;
            var dPass = string.Empty;
            // Username and password are taken only together: a credential with a name but a null
            // password gives empty strings for both.
            if (domainCredenials != null && domainCredenials.Username != null && domainCredenials.Password != null)
            {
                dCred = domainCredenials.Username;
                dPass = domainCredenials.Password;
            }
            else
            {
                Logger.LogSection(LogSection.WMISCANNING, LogLevel.ERROR, "The system credential password is null, because it is not provided by the customer", LoggingType.None);
            }
            yield return new SecureCredentials(MyStrings.StringToSecureString(dCred), MyStrings.StringToSecureString(dPass));
        }

        /// <summary>
        /// Gets the WindowsCluster Logs.
        /// </summary>
        /// <param name="scanServerName">The server to run the commands on</param>
        /// <param name="domainCredenials">The credentials of the server</param>
        /// <param name="logs">The list to log to</param>
        /// <param name="startDate">The start date</param>
        /// <param name="currentDate">The date the logs are stamped with</param>
        public IEnumerable<WindowsClusterLog> GetWindowsClusterLogs(string scanServerName, SystemCredential domainCredenials, List<string> logs, DateTime? startDate, DateTime currentDate)
        {
            PsScriptResult psReturn;

            // ToList runs the iterator at once, so the pair is built and any error is logged a
            // single time before the request.
            var psCredentials = GetSecureCredentials(domainCredenials).ToList();
            // For example, a currentDate at 09:00 with no startDate asks for events from 09:00
            // thirty days earlier.
            if (startDate == null)
                startDate = currentDate.AddDays(-30);
            // When this reports a failure the sequence ends empty; psReturn is only read after it
            // returns false.
            if (ClusterLogRequestFailed(scanServerName, startDate.Value, logs, psCredentials, out psReturn))
                yield break;

            if (psReturn == null)
            {
                // The null-conditional keeps this message from throwing when no credential was
                // given; the name then appears blank.
                logs.Add("Error: the scan returned with a null response. Remote PowerShell not supporter for machine: " + scanServerName + " with credential: " + domainCredenials?.Name + ".");
                yield break;
            }

            // The && binds tighter than ||, so this reads: Items is null, or the status is neither
            // COMPLETED nor FAILED with no cluster nodes. A FAILED result with non-null Items
            // whose lowercased message contains "no cluster nodes were found on 'localhost." is
            // parsed like a success. A COMPLETED result with null Items is reported as an error.
            if (psReturn.Items == null || psReturn.Status != PsTaskStatus.COMPLETED && (psReturn.Status != PsTaskStatus.FAILED || !psReturn.ErrorMessage.ToLowerInvariant().Contains("no cluster nodes were found on '" + "localhost.")))
            {
                Logger.LogSection(LogSection.WMISCANNING, LogLevel.ERROR, $"PowerShell failed with error: Status: {psReturn.Status}, Message: {psReturn.ErrorMessage}", LoggingType.None);
                logs.Add($"Error: PSSession not opened, Status: {psReturn.Status}, Message: {psReturn.ErrorMessage}");
            }
            else
            { 
                // An item missing any of the four fields is skipped silently, so no record is ever
                // built from a partial set of fields.
                foreach (var item in psReturn.Items)
                {
                    if (item == null)
                        continue;
                    // The null-conditional treats a null member entry the same as a member with a
                    // null value.
                    if (item.Members["TimeCreated"]?.Value == null)
                        continue;
                    if (item.Members["Id"]?.Value == null)
                        continue;
                    if (item.Members["LevelDisplayName"]?.Value == null)
                        continue;
                    if (item.Members["Message"]?.Value == null)
                        continue;
                    // Convert throws on a value it cannot turn into a DateTime or Int32, which
                    // ends the enumeration at that item; LastChanged takes currentDate, not the
                    // event time.
                    yield return new WindowsClusterLog
                    {
                        EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                        EventId = Convert.ToInt32(item.Members["Id"].Value),
                        EventLevelId = GetEventLevelFromName(item.Members["LevelDisplayName"].Value.ToString()),
                        NtlogMessage = new NtlogMessage
                        {
                            Message = item.Members["Message"].Value.ToString()
                        },
                        LastChanged = currentDate
                    };
                }
                // Empties the whole list, including entries the caller added before the call, and
                // only when the loop finishes; a caller that stops early, for example with First,
                // leaves it untouched.
                logs.Clear();
            }
        }
        /// <summary>
        /// Gets the HyperV Logs.
        /// </summary>
        /// <param name="scanServerName">The server to run the commands on</param>
        /// <param name="domainCredenials">The credentials of the server</param>
        /// <param name="logs">Logger to log any potential errors and for storing temp for logging</param>
        /// <param name="startDate">The start date</param>
        /// <param name="currentDate">The date the logs are stamped with</param>
        public IEnumerable<HyperVLog> GetHyperVLogs(string scanServerName, SystemCredential domainCredenials, List<string> logs, DateTime? startDate, DateTime currentDate)
        {
            // Same flow as GetWindowsClusterLogs, except that the start date is written into the
            // query text and the credential object goes to the request unconverted.
            PsScriptResult psReturn;

            if (startDate == null)
                startDate = currentDate.AddDays(-30);
            // The start date is put into the script text as a literal in the format MM/dd/yyyy
            // HH:mm:ss.fff, using the invariant culture.
            var psCommand = PsQueries.HyperVLogsForInformation.Replace("[REPLACEPARAM1]", startDate.Value.ToString("MM/dd/yyyy HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture));

            psReturn = RequestHyperVLogs(scanServerName, domainCredenials, logs, psCommand);

            if (psReturn == null)
            {
                // Unlike the cluster method, this message names only the credential, not the
                // server.
                logs.Add("Error: the scan returned with a null response. Remote PowerShell not supported for credential: " + domainCredenials?.Name + ".");
                yield break;
            }

            // Same acceptance rule as the cluster query, including the FAILED case with no cluster
            // nodes, but failures are logged under the Hyper-V section.
            if (psReturn.Items == null || psReturn.Status != PsTaskStatus.COMPLETED && (psReturn.Status != PsTaskStatus.FAILED || !psReturn.ErrorMessage.ToLowerInvariant().Contains("no cluster nodes were found on '" + "localhost.")))
            {
                Logger.LogSection(LogSection.HYPERVSCANNING, LogLevel.ERROR, $"PowerShell failed with error: Status: {psReturn.Status}, Message: {psReturn.ErrorMessage}", LoggingType.None);
                logs.Add($"Error: PSSession not opened, Status: {psReturn.Status}, Message: {psReturn.ErrorMessage}");
            }
            else
            {
                foreach (var item in psReturn.Items)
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
                    // Field mapping and skipping match the cluster records; only the record type
                    // differs.
                    yield return new HyperVLog
                    {
                        EventTimeCreated = Convert.ToDateTime(item.Members["TimeCreated"].Value),
                        EventId = Convert.ToInt32(item.Members["Id"].Value),
                        EventLevelId = GetEventLevelFromName(item.Members["LevelDisplayName"].Value.ToString()),
                        NtlogMessage = new NtlogMessage
                        {
                            Message = item.Members["Message"].Value.ToString()
                        },
                        LastChanged = currentDate
                    };
                }
                // Same clearing rule as the cluster method: it runs only after full enumeration.
                logs.Clear();
            }
        }
    }
}
