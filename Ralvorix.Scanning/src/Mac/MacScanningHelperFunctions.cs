/*
 * Queries macOS system_profiler through a DataSource and prepares the localized strings used to
 * read its output. GetItemsFromDataType looks up a data type's bundle name in ResourceBundles,
 * loads that bundle's English strings with GetResourceBundle, and passes both to
 * GetSystemProfilerDataType, which hands the work to a new MacCommands. GetDataTypes and
 * IsArmArchitecture run their own probes, and ErrorCheck blanks command output that signals a
 * failure. Each remote call is wrapped so that a failure is logged and becomes an empty result or
 * null rather than an exception.
 */
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Plist;
using Ralvorix.Service.Utilities.Strings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Ralvorix.Scanning.Mac
{
	using DataSource = Ralvorix.Service.Utilities.DataSource.DataSource;

	public class MacScanningHelperFunctions : IMacScanningHelperFunctions
	{
		/// <summary>
		/// Maps a system_profiler data type to the bundle name under SPSupport.framework whose
		/// Localizable.strings it uses; data types missing from this map get an empty bundle.
		/// </summary>
		private readonly Dictionary<string, string> _resourceBundles = new Dictionary<string, string>
		{
			{"SPApplicationsDataType", "appNames"},
			{"SPFontsDataType", "font_names"},
			{"SPFrameworksDataType", "frameworkNames"},
			{"SPMemoryDataType", "memoryTypes"},
			{"SPPCIDataType", "pciDevicesModified"},
			{"SPParallelSCSIDataType", "scsiDevices"},
			{"SPPowerDataType", "powerStrings"},
			{"SPPrintersDataType", "printerNames"},
			{"SPUSBHostDataType", "usb"},
			{"SPUSBDataType", "SPUSBDataType"}
		};

		public MacScanningHelperFunctions()
		{
		}

		public ResourceBundle GetResourceBundle(DataSource source, string datatype, string language)
		{
			var resourceBundle = new Dictionary<string, string>();
			try
			{
				var bundleInformation = source.RunCommand(@"cat /System/Library/PrivateFrameworks/SPSupport.framework/Resources/" + datatype + @".bundle/" + language + @".lproj/Localizable.strings", false).Output.Split('\n').Where(s => !string.IsNullOrWhiteSpace(s) && !s.StartsWith("/")).ToArray();
				foreach (var s in bundleInformation)
				{
					// Expects lines shaped like "a" = "b"; and for that line the key is "a" with
					// its quotes kept, while the value is b because it skips '= "' and drops the
					// closing '";'. A line with no '=' or a repeated key throws, which ends the
					// loop, and only the entries added so far are returned.
					var key = s.Substring(0, s.IndexOf('=') - 1);
					var value = s.Substring(s.IndexOf('=') + 3, s.Length - 5 - s.IndexOf('='));
					if (key.IndexOf("Keys", StringComparison.Ordinal) == 0)
					{
						key = key.Remove(0, 1);
						key = key.Left(key.Length - 1);
					}

					resourceBundle.Add(key, value);
				}
			}
			catch (Exception ex)
			{
				Logger.Info(ex, datatype + @" - reading strings not implemented for bundle: " + language);
			}

			return new ResourceBundle(resourceBundle);
		}

		/// <summary>
		/// Get the MAC system profile data types as a list.
		/// </summary>
		public List<string> GetDataTypes(DataSource source, bool isArmArchitecture)
		{
			var retVal = new List<string>();

			try
			{
				var command = @"system_profiler -listDataTypes|grep -e '^SP.*DataType$'";

				string dataTypesList;
				if (isArmArchitecture)
				{
					dataTypesList = source.RunCommand(@"sudo " + command, false).Output;
				}
				else
				{
					dataTypesList = source.RunCommand(command, false).Output;
				}

				if (!string.IsNullOrEmpty(dataTypesList))
				{
					// Each output line becomes one entry; empty output or any exception leaves the
					// list empty.
					retVal = new List<string>(dataTypesList.Split('\n'));
				}
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.MacScanning, LogLevel.DEBUG, @"Failed to read SPDataTypes: " + ex.Message + @".", LoggingType.FileLogs);
			}

			return retVal;
		}

		public Dictionary<string, string> ResourceBundles => _resourceBundles;

		public XmlNodeList GetItemsFromDataType(DataSource source, string datatype, bool isArmArchitecture, bool sudo = false)
		{
			ResourceBundle bundle;
			if (ResourceBundles.ContainsKey(datatype))
			{
				bundle = GetResourceBundle(source, ResourceBundles[datatype], @"English");
			}
			else
			{
				bundle = new ResourceBundle(null);
			}

			return GetSystemProfilerDataType(source, datatype, bundle, isArmArchitecture, sudo);
		}
		public bool IsArmArchitecture(DataSource source)
		{
			// The result is true exactly when the SPMemoryDataType call below completes without
			// throwing.
			var isArmArchitecture = true;

			try
			{
				var macCommands = new MacCommands(source, new MacCommandValidators(), new PlistHelper());
				macCommands.GetSystemProfilerDataTypeUnParsed("SPMemoryDataType", true, false);
			}
			catch
			{
				isArmArchitecture = false;
			}

			return isArmArchitecture;
		}

		public string ErrorCheck(string s)
		{
			if (s == null)
			{
				s = string.Empty;
				return s;
			}

			// Applications output loses its first line, so "SPApplicationsDataType\nfoo" becomes
			// "foo". This check runs first, so such output is never blanked by the error markers
			// below.
			if (s.StartsWith("SPApplicationsDataType"))
			{
				if (s.IndexOf('\n') == -1)
				{
					s = string.Empty;
				}
				else
				{
					s = s.Substring(s.IndexOf('\n') + 1);
				}

				return s;
			}

			if (s.StartsWith(@"sudo:") || s.Contains("No such file or directory") || s.Contains("Killed"))
			{
				s = string.Empty;
				return s;
			}


			return s;

		}

		public XmlNodeList GetSystemProfilerDataType(DataSource source, string dataType, ResourceBundle resourcebundle, bool isArmArchitecture, bool sudo)
		{
			try
			{
				var macCommands = new MacCommands(source, new MacCommandValidators(), new PlistHelper());

				return macCommands.GetSystemProfilerDataType(dataType, resourcebundle, isArmArchitecture, sudo);
			}
			catch (Exception ex)
			{
				// Callers get null rather than an exception when the query fails.
				Logger.Info(ex, "MacScanningHelperFunctions - couldn't get datatype: " + dataType + " for " + source.ServerName);
				return null;
			}
		}
	}
}
