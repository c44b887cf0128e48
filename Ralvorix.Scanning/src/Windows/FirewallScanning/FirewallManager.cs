/*
 * Reads the Windows Firewall public-profile policy values from a remote machine's registry over
 * WMI and adds one DataTable row for each non-null value. GetFirewallRules first checks that the
 * machine is reachable, reads all values inside a disposable management scope, and then hands each
 * value to AddFirewallValuesToRow. That method splits the pipe-separated text into a rule and
 * key=value columns, and can replace '@'-prefixed text through the injected MUI cache when the
 * contribute setting is on. A failure on one value or one part is logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Ralvorix.IScanning.Windows.FirewallScanning;
using Ralvorix.Scanning.Helper;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Wmi;

namespace Ralvorix.Scanning.Windows.FirewallScanning;

public sealed class FirewallManager : IFirewallManager
{
	public FirewallManager(IMuiCacheManager muiCacheManager)
	{
		this.muiCacheManager = muiCacheManager;
	}

	private IMuiCacheManager muiCacheManager;

	/// <summary>
	/// Read once, when the type is first used. It is true when the allowcontribute setting is 0,
	/// and then rule values pass through MuiCacheReplacement.
	/// </summary>
	private static readonly bool contribute = ConfigurationReader.GetIntSetting("allowcontribute") == 0;

	public void GetFirewallRules(IScanningAsset myScanningAsset, DataTable rstNewscan)
	{
		Logger.LogSection(LogSection.GetMuiCache, LogLevel.Debug, myScanningAsset, "Starting firewall scan");
		// With no PortScanner, the ?. yields null, which is not false, so only the WMI check
		// decides. A port scanner that reports port 135 closed skips the scan.
		if (myScanningAsset.PortScanner?.CheckOpenPortTcp(135) == false || !ScanUtils.IsWmiResponsive(myScanningAsset.WmiInfo.OmsWMI))
		{
			Logger.LogSection(LogSection.GetMuiCache, LogLevel.Warning, myScanningAsset, "Wmi was not responsive or rpc call to port 135 failed, skipping firewall queries");
			return;
		}

		Dictionary<WmiRegistryValue, object> firewallRegistryValues;
		try
		{
			// The scope is disposed as soon as the values are read, because the loop below needs
			// only the returned dictionary. Any failure here logs a warning and returns with the
			// table unchanged.
			using (ManagementScopeDisposer managementScopeDisposer = new ManagementScopeDisposer("root/StandardCimv2", myScanningAsset.WmiInfo.OmsWMI, myScanningAsset.WmiInfo.Options, false, true))
			{
				Logger.LogSection(LogSection.GetMuiCache, LogLevel.Trace, myScanningAsset, "Getting registry names from selected firewall keys");
				List<WmiRegistryValue> firewallValues = WmiRegistryUtils.EnumerateRegistryValues("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Group Policy\\Objects\\{831F4F40-C36E-4A83-A39B-BBF925269C78}Machine\\Software\\Policies\\Microsoft\\Windows Firewall\\PublicProfile", managementScopeDisposer, RegHive.HKEY_LOCAL_MACHINE);
				Logger.LogSection(LogSection.GetMuiCache, LogLevel.Debug, myScanningAsset, $"Found {firewallValues.Count} firewall names");
				Logger.LogSection(LogSection.GetMuiCache, LogLevel.Trace, myScanningAsset, "Querying firewall registry values");
				firewallRegistryValues = WmiRegistryUtils.GetRegistryValues(firewallValues, managementScopeDisposer);
			}
		}
		catch (Exception ex)
		{
			Logger.LogSection(LogSection.GetMuiCache, LogLevel.Warning, myScanningAsset, ex);
			return;
		}

		Logger.LogSection(LogSection.GetMuiCache, LogLevel.Trace, myScanningAsset, "Collected firewall registry values");
		foreach ((WmiRegistryValue wmiRegistryValue, object registryValue) in firewallRegistryValues)
		{
			if (registryValue == null)
			{
				continue;
			}

			// A failure for one value is logged and the loop moves on. The row is added only if
			// AddFirewallValuesToRow returns, so a row that was only partly filled is dropped.
			try
			{
				DataRow row = rstNewscan.NewRow();
				AddFirewallValuesToRow(wmiRegistryValue.Name, registryValue.ToString(), row, myScanningAsset);
				rstNewscan.Rows.Add(row);
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.GetMuiCache, LogLevel.Warning, myScanningAsset, ex);
			}
		}
		// Rows.Count covers the whole table, including rows that were present before this call.
		Logger.LogSection(LogSection.GetMuiCache, LogLevel.Debug, myScanningAsset, $"Completed firewall scan. Found {rstNewscan.Rows.Count} firewall profiles");
	}

	private void AddFirewallValuesToRow(string keyName, string rawValue, DataRow row, IScanningAsset assetInfo)
	{
		row[KnowledgeBaseTable.AssetId] = assetInfo.AssetID;
		row["Value_name"] = ValidatedConcatenation(string.Empty, keyName, 500).result;
		// For "v2.10|Action=Allow|Active=TRUE|LPort=80", Rule becomes v2.10, followed by the
		// Action, Active and LPort columns. Empty segments such as those from "||" are dropped.
		string[] ruleParts = rawValue.Split(new char[]
		{
			'|'
		}, StringSplitOptions.RemoveEmptyEntries);
		if (ruleParts.Length > 0)
		{
			row["Rule"] = ruleParts[0];
		}
		for (int i = 1; i < ruleParts.Length; i++)
		{
			try
			{
				string part = ruleParts[i];
				int separatorIndex = part.IndexOf('=');
				// A part without '=' gives an index of -1, so Substring throws, the catch logs it,
				// and only that part is skipped. The same happens for a key that has no matching
				// column.
				string key = part.Substring(0, separatorIndex);
				string value = part.Substring(separatorIndex + 1);
				if (contribute)
				{
					value = MuiCacheReplacement(value, assetInfo);
				}
				bool hasBeenCutShortened = false;
				switch (key.ToLowerInvariant())
				{
					case "active":
					case "profile":
					case "enabled":
						// These keys become booleans, true only for "True" in any letter case. A
						// repeated key overwrites the earlier value instead of being joined to it.
						row[key] = string.Equals(value, "True", StringComparison.InvariantCultureIgnoreCase);
						break;
					case "localport":
					case "rport":
					case "app":
					case "name":
					{
						(string result, bool cutShortened) = ValidatedConcatenation(row[key].ToString(), value, 500);
						row[key] = result;
						hasBeenCutShortened = cutShortened;
						break;
					}
					default:
					{
						(string result, bool cutShortened) = ValidatedConcatenation(row[key].ToString(), value, 255);
						row[key] = result;
						hasBeenCutShortened = cutShortened;
						break;
					}
				}
				if (hasBeenCutShortened)
				{
					Logger.LogSection(LogSection.GetMuiCache, LogLevel.Debug, assetInfo, $"Concatenated value for {key} is too big ({row[key]}), using substring ");
				}
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.GetMuiCache, LogLevel.Debug, assetInfo, ex);
			}
		}
	}


	private string MuiCacheReplacement(string rule, IScanningAsset myScanningAsset)
	{
		// Only values starting with '@' and not "@{" are looked up; shorter strings and all other
		// values pass through. A missing cache entry or a lookup exception returns the original
		// text.
		if (rule.Length >= 2 && rule[0] == '@' && rule[1] != '{')
		{
			try
			{
				string convertedRule;
				if (muiCacheManager.TryGetValue(rule, out convertedRule))
				{
					Logger.LogSection(LogSection.GetMuiCache, LogLevel.Trace, $"found convertedRule for rule: {rule} (returning converted rule)");
					return convertedRule;
				}
			}
			catch (Exception e)
			{
				Logger.LogSection(LogSection.GetMuiCache, LogLevel.Debug, myScanningAsset, e);
			}
			return rule;
		}
		return rule;
	}

	private static (string result, bool hasBeenCutShortened) ValidatedConcatenation(string begin, string end, int toValidateValueTop)
	{
		// A 250-character begin, plus ",", plus a 10-character end gives 261 characters. With a
		// limit of 255, the first 255 characters are kept and the flag is true.
		string text = string.IsNullOrEmpty(begin) ? end : (begin + "," + end);
		if (text.Length <= toValidateValueTop)
		{
			return (text, false);
		}
		return (text.Substring(0, toValidateValueTop), true);
	}
}
