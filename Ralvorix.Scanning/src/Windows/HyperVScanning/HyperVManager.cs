/*
 * Runs Hyper-V and Windows cluster log scans against a target through PowerShell scripts executed
 * by PsRunner. The two public scan methods pass their work to GetHyperVLog and GetClusterLog. The
 * private helpers turn a SystemCredential into SecureCredentials, run a script with a JSON
 * argument, and record failures as strings in the caller's error list. They also dispose every
 * credential they created once the run ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using Ralvorix.PowerShell;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Windows.HyperVScanning;

/// <summary>
/// Handles Hyper-V scanning
/// </summary>
public partial class HyperVManager : IHyperVManager
{
	public HyperVManager()
	{
	}

	public IEnumerable<HyperVLog> ScanHyperVLogs(string target, DateTime? startTime, DateTime endTime, SystemCredential credential, List<string> scanningErrors)
	{
		// The arguments are reordered here: the time window goes first and the target third.
		return GetHyperVLog(startTime, endTime, target, credential, scanningErrors);
	}

	/// <summary>
	/// Returns null when the credential conversion or the script run throws. The caller then sees
	/// the failure only through the message added to scanningTargetErrors.
	/// </summary>
	private static PsScriptResult ScanWinwsdomHyperVLogPowerShell(string scriptContent, SystemCredential credential, ICollection<string> scanningTargetErrors, string scriptJsonArgument)
	{
		PsScriptResult psScriptResult = null;
		List<SecureCredentials> list = null;
		try
		{
			// ToList runs the lazy iterator once, so the instances passed to PsRunner are the same
			// ones disposed in finally. If this line throws, list stays null and the finally block
			// skips disposal.
			list = CredentialsToSecureCredentialsList(credential).ToList();
			Logger.LogSection(LogSection.scanhyperv, LogLevel.DEBUG, "Running winwsdom HyperV log scanning PowerShell for target");
			psScriptResult = PsRunner.ConnectAndExecute(scriptContent, list, scriptJsonArgument);
			Logger.LogSection(LogSection.scanhyperv, LogLevel.DEBUG, "Ran winwsdom HyperV PowerShell script, result was: " + ((psScriptResult?.Items == null) ? "null" : string.Format("Status: {0}, with {1} items", psScriptResult.Status, psScriptResult.Items.Select((PSObject Item) => true).Count())));
		}
		catch (Exception ex)
		{
			Logger.LogSection(LogSection.scanhyperv, LogLevel.ERROR, ex, "scanning HyperV log section with winwsdom failed");
			Logger.LogSection(LogSection.scanhyperv, LogLevel.ERROR, ex, ex.StackTrace);
			Logger.LogSection(LogSection.scanhyperv, LogLevel.ERROR, ex, ex.InnerException?.Message);
			Logger.LogSection(LogSection.scanhyperv, LogLevel.ERROR, ex, ex.InnerException?.StackTrace);
			// Left(1800) cuts the message so that one exception cannot produce an unbounded error
			// entry.
			scanningTargetErrors.Add("Exception while scanning HyperV log section with winwsdom: " + ex.Message.Left(1800));
		}
		finally
		{
			list?.ForEach(delegate(SecureCredentials item)
			{
				item.Dispose();
			});
		}
		return psScriptResult;
	}

	public IEnumerable<WindowsClusterLog> ScanWindowsClusterHyperVLog(string target, DateTime? startTime, DateTime endTime, SystemCredential credential, List<string> scanningErrors)
	{
		return GetClusterLog(credential, startTime, endTime, target, scanningErrors);
	}

	/// <summary>
	/// Returns true only when the connection check fails. In that case the error message is
	/// recorded, the credentials are disposed and psScriptResult stays null. Every other path,
	/// including an exception, returns false and disposes the credentials at the end, so the list
	/// cannot be reused after this call.
	/// </summary>
	private static bool TryScanWindowsClusterHyperVLogWinwsdom(string scriptContent, DateTime oldestDateTimeClusterLog, List<string> scanningTargetErrors, List<SecureCredentials> secureCredentialList, out PsScriptResult psScriptResult)
	{
		// The start date is inserted as yyyy-MM-dd HH:mm:ss into a one-field JSON object that is
		// passed to the script.
		string scriptJsonArgument = "{\"startDate\":\"[startDate]\"}".Replace("[startDate]", oldestDateTimeClusterLog.ToString("yyyy-MM-dd HH:mm:ss"));
		psScriptResult = null;
		try
		{
			// Only the first credential is used for the connection test. An empty list makes First
			// throw, which lands in the catch below.
			PsConnectionResult psConnectionResult = PsRunner.CanConnectExtended(scriptContent, secureCredentialList.First());
			if (psConnectionResult.Status != PsTaskStatus.Success)
			{
				scanningTargetErrors.Add(psConnectionResult.ErrorMessage);
				secureCredentialList.ForEach(delegate(SecureCredentials credentials)
				{
					credentials.Dispose();
				});
				return true;
			}
			Logger.LogSection(LogSection.scanclusterhyperv, LogLevel.DEBUG, "Running interactive winwsdom HyperV cluster log scanning PowerShell for target");
			psScriptResult = PsRunner.ConnectAndExecute(scriptContent, secureCredentialList, scriptJsonArgument);
			Logger.LogSection(LogSection.scanclusterhyperv, LogLevel.DEBUG, "Ran winwsdom HyperV PowerShell script, result was: " + ((psScriptResult?.Items == null) ? "null" : string.Format("Status: {0}, with {1} items", psScriptResult.Status, psScriptResult.Items.Select((PSObject Item) => true).Count())));
		}
		catch (Exception ex)
		{
			Logger.LogSection(LogSection.scanclusterhyperv, LogLevel.ERROR, ex, "scanning HyperV Cluster log section with winwsdom failed");
			scanningTargetErrors.Add("Exception while scanning HyperV log section with winwsdom: " + ex.Message.Left(1800));
		}
		secureCredentialList.ForEach(delegate(SecureCredentials credentials)
		{
			credentials.Dispose();
		});
		return false;
	}

	/// <summary>
	/// Yields lazily. A Windows credential produces one item; any other credential produces two,
	/// the second being a UAC credential built from AdminPassword.
	/// </summary>
	private static IEnumerable<SecureCredentials> CredentialsToSecureCredentialsList(SystemCredential credential)
	{
		yield return new SecureCredentials(credential.Username, credential.Password, credential.IsWindowsCredential, SecureCredentials.GetCredentialType(credential.IsWindowsCredential, credential.ElevatePrivileges));
		if (!credential.IsWindowsCredential)
		{
			yield return SecureCredentials.CreateUac(credential.AdminPassword, credential.ElevatePrivileges);
		}
	}

	/// <summary>
	/// Matches the value returned by LCase against five fixed names; any other value yields 0.
	/// </summary>
	private static int GetPackageFromWindowsGen(string winGen)
	{
		string text = winGen.LCase();
		switch (text)
		{
			case "windowsxp":
				return 2;
			case "windows2003":
				return 3;
			case "windowsvista":
				return 4;
			case "windows2008":
				return 6;
			case "windows8":
				return 8;
			default:
				return 0;
		}
	}
}
