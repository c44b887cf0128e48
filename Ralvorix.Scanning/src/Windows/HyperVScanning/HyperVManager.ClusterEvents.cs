/*
 * Reads Hyper-V and cluster event logs from a remote host over PowerShell and turns each complete
 * record into a HyperVLog or WindowsClusterLog. GetEvents and GetClusterLog follow the same path:
 * build one SecureCredentials from the given credential, run Get-WinEvent for levels 1 to 3 since
 * the last scan (or the last 30 days), dispose the credentials, then yield one log per complete
 * record. Both are iterators, so no connection is made until a caller enumerates the result.
 * Failures are not thrown; they are logged and appended to the caller's scanLog list, and the
 * sequence comes back empty.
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
using System.Management.Automation;

namespace Ralvorix.Scanning.Windows.HyperVScanning
{
  public partial class HyperVManager : IHyperVManager
  {
    /// <summary>
    /// Iterator that yields exactly one SecureCredentials; a null credential, or a null username or
    /// password, falls back to empty strings for both rather than mixing a supplied value with a
    /// missing one.
    /// </summary>
    private IEnumerable<SecureCredentials> GetSecureCredentials(SystemCredential credential)
    {
      string username = string.Empty;
      string password = string.Empty;
      if (credential != null && credential.Username != null && credential.Password != null)
      {
        username = credential.Username;
        password = credential.Password;
      }
      else
      {
        // Logged only on the fallback path; the empty pair is still passed on to the PowerShell
        // connection.
        Logger.LogSection(LogSection.WinVirtualMachinesHyperV, LogLevel.INFO, "Using scan credentials for scanning", LoggingType.ToUserAndService);
      }
      yield return new SecureCredentials(username.StringToSecureString(), password.StringToSecureString());
    }

    /// <summary>
    /// Because of the yield returns, the credential conversion, the remote call and the scanLog
    /// writes all happen on first enumeration, and again on each new enumeration.
    /// </summary>
    public IEnumerable<HyperVLog> GetEvents(WindowsCluster cluster, SystemCredential credential, string name, DateTime? lastScanned, List<string> scanLog)
    {
      // ToList materialises the single credential so the same instance can be handed to
      // ConnectAndExecute and disposed afterwards.
      var secureCredentials = this.GetSecureCredentials(credential).ToList();
      // A null lastScanned widens the window to 30 days before the local current time; the same
      // value later becomes LastChanged on every yielded log.
      if (lastScanned == null)
        lastScanned = DateTime.Now.AddDays(-30);

      // Doubled braces are escapes in the interpolated string and produce a PowerShell hashtable
      // literal; StartTime is formatted as yyyy-MM-ddTHH:mm:ss with no offset, and Level 1,2,3
      // selects critical, error and warning entries.
      var command = $@"Get-WinEvent -FilterHashtable @{{LogName=""Microsoft-Windows-Hyper-V-*""; Level=1,2,3; StartTime=""{lastScanned.Value.ToString("yyyy-MM-ddTHH:mm:ss")}""}} -ErrorAction Ignore";

      var psRunner = new PsRunner();
      // Stays null when ConnectAndExecute throws, which routes control to the null-result branch
      // below.
      PsScriptResult result = null;
      try
      {        
        Logger.LogSection(LogSection.WinVirtualMachinesHyperV, LogLevel.INFO, "Scan results - started");
        result = psRunner.ConnectAndExecute(name, secureCredentials, command);
        // The event count is logged as empty when result or Items is null.
        Logger.LogSection(LogSection.WinVirtualMachinesHyperV, LogLevel.INFO, "Scan complete. Status: {0} Events: {1}".Fi(result?.Status, result?.Items?.Select(r => true).Count()));
      }
      catch (Exception e)
      {
        Logger.LogSection(LogSection.WinVirtualMachinesHyperV, LogLevel.ERROR, e, "PowerShell connect failed.");
        Logger.LogSection(LogSection.WinVirtualMachinesHyperV, LogLevel.ERROR, e, e.StackTrace);
        Logger.LogSection(LogSection.WinVirtualMachinesHyperV, LogLevel.ERROR, e, e.InnerException?.Message);
        Logger.LogSection(LogSection.WinVirtualMachinesHyperV, LogLevel.ERROR, e, e.InnerException?.StackTrace);
        // Only the scanLog gets the exception message, cut by MyStrings.Left to 1800 characters;
        // the stack traces and inner exception details go only to the service logger.
        scanLog.Add("PowerShell connect failed: " + MyStrings.Left(e.Message, 1800));
      }
      // Runs after both success and a caught exception, so the secure strings are released before
      // any record is yielded.
      secureCredentials.ForEach(credentials => credentials.Dispose());

      if (result == null)
      {
        scanLog.Add("PowerShell returned null result!, HyperVManager.GetEvents: " + name + " for cluster: " + cluster.Name + " failed.");
      }
      else if (result.Items != null && (result.Status == PsTaskStatus.Success || result.Status == PsTaskStatus.Error && result.ErrorMessage.ToLowerInvariant().Contains("no events were found that match the specified selection criteria")))
      {
        // Reached on success, and also on an Error status whose message says no events matched, so
        // an empty time window is treated as a normal result rather than a failure.
        foreach (var o in result.Items)
        {
          // Records missing any of the four properties are skipped silently, with no scanLog
          // entry.
          if (o?.Members["TimeCreated"]?.Value == null || o.Members["Id"]?.Value == null || o.Members["LevelDisplayName"]?.Value == null || o.Members["Message"]?.Value == null)
            continue;

          // EventLevelId comes from the level display text through GetEventLevelId, and
          // LastChanged holds the window start, not the event time.
          yield return new HyperVLog()
          {
            EventTimeCreated = Convert.ToDateTime(o.Members["TimeCreated"].Value),
            EventId = Convert.ToInt32(o.Members["Id"].Value),
            EventLevelId = this.GetEventLevelId(o.Members["LevelDisplayName"].Value.ToString()),
            NtlogMessage = new NtlogMessage()
            {
              Message = o.Members["Message"].Value.ToString()
            },
            LastChanged = lastScanned.Value
          };
        }
      }
      else
      {
        Logger.LogSection(LogSection.WinVirtualMachinesHyperV, LogLevel.INFO, "Scan results - status: {0} error message: {1}".Fi(result.Status, result.ErrorMessage));
        // Any other status, or a null Items list, ends here with the status and error text in the
        // scan log and nothing yielded.
        scanLog.Add($"Scan results: Status {result.Status} - Error: {result.ErrorMessage}");
      }
    }

    /// <summary>
    /// Same flow as GetEvents, but reads the "cluster" event log and logs under WinClusterScanning.
    /// </summary>
    public IEnumerable<WindowsClusterLog> GetClusterLog(WindowsCluster cluster, SystemCredential credential, string name, DateTime? lastScanned, List<string> scanLog)
    {
      var secureCredentials = this.GetSecureCredentials(credential).ToList();
      if (lastScanned == null)
        lastScanned = DateTime.Now.AddDays(-30);

      // CimCmdlets is imported within the same remote command before Get-WinEvent runs.
      var command = $@"Import-Module CimCmdlets; Get-WinEvent -FilterHashtable @{{LogName=""cluster""; Level=1,2,3; StartTime=""{lastScanned.Value.ToString("yyyy-MM-ddTHH:mm:ss")}""}} -ErrorAction Ignore";

      var psRunner = new PsRunner();
      PsScriptResult result = null;
      try
      {        
        Logger.LogSection(LogSection.WinClusterScanning, LogLevel.INFO, "Scan results - started");
        result = psRunner.ConnectAndExecute(name, secureCredentials, command);
        Logger.LogSection(LogSection.WinClusterScanning, LogLevel.INFO, "Scan complete. Status: {0} events: {1}".Fi(result?.Status, result?.Items?.Select(r => true).Count()));
      }
      catch (Exception e)
      {
        // Unlike GetEvents, only the exception and one message are logged, without separate stack
        // trace or inner exception entries.
        Logger.LogSection(LogSection.WinClusterScanning, LogLevel.ERROR, e, "PowerShell connect failed.");
        scanLog.Add("PowerShell connect failed: " + MyStrings.Left(e.Message, 1800));
      }
      secureCredentials.ForEach(credentials => credentials.Dispose());

      if (result == null)
      {
        scanLog.Add("PowerShell returned null result!, WindowsClusterManager.GetClusterLog: " + name + " for cluster: " + cluster.Name + " failed.");
      }
      else if (result.Items != null && (result.Status == PsTaskStatus.Success || result.Status == PsTaskStatus.Error && result.ErrorMessage.ToLowerInvariant().Contains("no events were found that match the specified selection criteria")))
      {
        foreach (var o in result.Items)
        {
          // Same completeness check as GetEvents; incomplete records are dropped.
          if (o?.Members["TimeCreated"]?.Value == null || o.Members["Id"]?.Value == null || o.Members["LevelDisplayName"]?.Value == null || o.Members["Message"]?.Value == null)
            continue;

          yield return new WindowsClusterLog()
          {
            EventTimeCreated = Convert.ToDateTime(o.Members["TimeCreated"].Value),
            EventId = Convert.ToInt32(o.Members["Id"].Value),
            EventLevelId = this.GetEventLevelId(o.Members["LevelDisplayName"].Value.ToString()),
            NtlogMessage = new NtlogMessage()
            {
              Message = o.Members["Message"].Value.ToString()
            },
            LastChanged = lastScanned.Value
          };
        }
      }
      else
      {
        Logger.LogSection(LogSection.WinClusterScanning, LogLevel.INFO, "Scan results - status: {0} error message: {1}".Fi(result.Status, result.ErrorMessage));
        scanLog.Add($"Scan results: Status {result.Status} - Error: {result.ErrorMessage}");
      }
    }
  }
}
