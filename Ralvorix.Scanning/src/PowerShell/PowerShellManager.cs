/*
 * Runs remote PowerShell scans that collect Hyper-V and Windows cluster logs from a target
 * machine. Each scan builds a parameter dictionary and adds any WinRM connection credentials
 * derived from the SystemCredential. It then runs one script through RemotePowerShell and converts
 * the returned objects into log records. Failed entries are reported as text in the caller's
 * scanningTargetErrors list instead of being thrown. Both scan methods are iterators, so the
 * remote call and all error reporting happen only when the caller enumerates the result.
 */
using Ralvorix.PowerShell;
using Ralvorix.Scanning.PowerShell.Exceptions;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.CloudProvider;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Logging;
using Ralvorix.Service.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;

namespace Ralvorix.Scanning.PowerShell
{
    public partial class PowerShellManager : IPowerShellManager
    {
        /// <summary>
        /// The script receives a Timeout of 256000, while RemotePowerShell is given 256000 + 30000
        /// = 286000, so the outer call allows 30000 more than the script's own limit.
        /// </summary>
        public IEnumerable<HyperVLog> ScanHyperVLogs(string target, DateTime? lastHyperVLogScanDate, DateTime startCurrentHyperVLogScan, SystemCredential credential, List<string> scanningTargetErrors)
        {
            var parameters = new Dictionary<string, object>
            {
                [CmdLetParameters.MachineName] = target,
                [CmdLetParameters.LastScanDate] = lastHyperVLogScanDate,
                [CmdLetParameters.CurrentScanDate] = startCurrentHyperVLogScan,
                [CmdLetParameters.Timeout] = 256000
            };

            var winRmConnectionUri = GenerateWinRmConnectionUri(credential);
            if (winRmConnectionUri != null)
                parameters[CmdLetParameters.WinRmConnectionUri] = winRmConnectionUri;

            var commands = new[] { PowerShellCommands.HyperVLogScanningScript() };
            var result = RemotePowerShell(target, WinRmConnectionUrlGenerator.IsOverSSL(credential), credential, commands, parameters, 256000 + 30000);

            var converter = new PowerShellObjectConverter();
            var hyperVLogList = converter.ConvertToHyperVLogs(result);

            foreach (var hyperVLog in hyperVLogList)
            {
                // Logs with Error 0 or 2242 are passed through. Any other code drops the log and
                // adds one message per log, carrying its ID, code and ErrorTip.
                if (hyperVLog.Error == 0 || hyperVLog.Error == 2242)
                {
                    yield return hyperVLog;
                    continue;
                }
                scanningTargetErrors.Add($"Failed to scan HyperV log {hyperVLog.ID}. WinLogBeat Error ID: {hyperVLog.Error}. Reason: {hyperVLog.ErrorTip}");
            }
        }

        /// <summary>
        /// Unlike the Hyper-V scan, this passes a script Timeout of 30000 and calls
        /// RemotePowerShell without an explicit time limit.
        /// </summary>
        public IEnumerable<WindowsClusterLog> ScanWindowsClusterHyperVLog(string target, DateTime? lastWindowsClusterLogScanDate, DateTime startCurrentWindowsClusterLogScan, SystemCredential credential, List<string> scanningTargetErrors)
        {
            var parameters = new Dictionary<string, object>
            {
                [CmdLetParameters.MachineName] = target,
                [CmdLetParameters.LastScanDate] = lastWindowsClusterLogScanDate,
                [CmdLetParameters.CurrentScanDate] = startCurrentWindowsClusterLogScan,
                [CmdLetParameters.Timeout] = 30000
            };

            var winRmConnectionUri = GenerateWinRmConnectionUri(credential);
            if (winRmConnectionUri != null)
                parameters[CmdLetParameters.WinRmConnectionUri] = winRmConnectionUri;

            var commands = new[] { PowerShellCommands.WindowsClusterLogScanningScript() };
            var result = RemotePowerShell(target, WinRmConnectionUrlGenerator.IsOverSSL(credential), credential, commands, parameters);
            var logs = new PowerShellObjectConverter().ConvertToWindowsClusterLogs(result);

            // Only logs with an empty RetrieverError are yielded. The summary error below is added
            // only if the caller enumerates past the last yielded log.
            foreach (var log in logs.Where(l=> string.IsNullOrEmpty(l.RetrieverError)))
                yield return log;

            // Only add an error once as we only need to know that there were errors
            if (logs.Any(l=>!string.IsNullOrEmpty(l.RetrieverError)))
                scanningTargetErrors.Add($"There's an issue with scanning the windows cluster logs on node {target}. Please investigate.");
        }

        /// <summary>
        /// With no protocol, or one that GetConnectionProtocolType maps to 0, this yields the
        /// primary and then the secondary sets from SerializeCredentials. With a recognised
        /// protocol it yields only the primary set, and nothing if that object is not a
        /// SecureCredentials.
        /// </summary>
        private static IEnumerable<SecureCredentials> GenerateWinRmConnectionUri(SystemCredential credential)
        {
            var useSsl = WinRmConnectionUrlGenerator.IsOverSSL(credential);
            if (credential.ConnectionTypeProtocol == null || GetConnectionProtocolType(credential.ConnectionTypeProtocol) == 0)
            {
                Logging.DBG("No protocol for credentials specified, a secondary run with all available credentials will be executed.");
                foreach (var secureCredentials in SerializeCredentials(credential, useSsl))
                    yield return secureCredentials;
                yield break;
            }

            Logging.DBG("Credential explicitly specifies protocol to use as " + credential.ConnectionTypeProtocol);
            var primaryCredentials = WinRmConnectionUrlGenerator.GetPrimaryWinRmConnectionUrl(credential)?.BaseObject as SecureCredentials;
            if (primaryCredentials != null)
                yield return primaryCredentials;
        }

        /// <summary>
        /// A primary entry is kept only when its BaseObject is a SecureCredentials with a null
        /// ErrorMessage, while a secondary entry only has to be a SecureCredentials. Primary
        /// entries come first in the concatenation, and each kept entry logs the protocol of its
        /// first connection URI.
        /// </summary>
        private static IEnumerable<SecureCredentials> SerializeCredentials(SystemCredential source, bool useSsl)
        {
            var primaryCredentials = new[]
            {
                WinRmConnectionUrlGenerator.GetPrimaryWinRmConnectionUrl(source)
            }.Where(pSObject => pSObject?.BaseObject != null && (pSObject.BaseObject as SecureCredentials)?.ErrorMessage == null)
             .Select(pSObject => pSObject.BaseObject as SecureCredentials)
             .ToList();
            primaryCredentials.ForEach(secureCredentials =>
                Logging.DBG("Winrm connection protocol specified: " + (secureCredentials.ConnectionUris.FirstOrDefault()?.Protocol ?? "not specified")));

            var secondaryCredentials = new[]
            {
                WinRmConnectionUrlGenerator.GetSecondaryWinRmConnectionUrl(source, useSsl)
            }.Where(p => p?.BaseObject is SecureCredentials)
             .Select(p => p.BaseObject as SecureCredentials)
             .ToList();
            secondaryCredentials.ForEach(sc =>
                Logging.DBG("Alternative secondary winrm connection protocol specified: " + (sc.ConnectionUris.FirstOrDefault()?.Protocol ?? "(not specified)") + ". This protocol will be used secondarily!"));

            return primaryCredentials.Concat(secondaryCredentials);
        }

        /// <summary>
        /// Maps the lower-cased name: wins 2, wins-default 3, wm 4, wm-default 6, ssh 8, anything
        /// else 0. For example "WM-Default" gives 6, while "http" gives 0 and triggers the two-set
        /// fallback in GenerateWinRmConnectionUri.
        /// </summary>
        private static int GetConnectionProtocolType(string protocol)
        {
            var s = MyStrings.LCase(protocol);
            return s == "wins" ? 2 : (s == "wins-default" ? 3 : (s == "wm" ? 4 : (s == "wm-default" ? 6 : (s == "ssh" ? 8 : 0))));
        }
    }
}
