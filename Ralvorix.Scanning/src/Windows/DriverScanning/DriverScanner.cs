/*
 * Queries a remote Windows machine through the injected WMI scanner for system drivers, PnP
 * entities, printer drivers, driver-to-device links and signed PnP drivers. Each scan passes a
 * fixed list of property names and a query name to GetWmi, then converts every returned item to a
 * domain object. Printer drivers returned by the WMI scan can then be filled in further by reading
 * values from the remote HKEY_LOCAL_MACHINE registry through a WMI management scope. Error
 * handling differs by method: most log the failure and return an empty list, ScanPrinterDrivers
 * returns null for a Failed management status, and ScanDriverForDevice lets exceptions reach the
 * caller.
 */
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Service.Domain.DriverScanning;
using Ralvorix.Service.Domain.Extensions;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.DateSources;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Service.Utilities.Wmi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Ralvorix.Scanning.Windows.DriverScanning
{
	/// <summary>
	/// Class handling the driver scanning.
	/// </summary>
	public class DriverScanner : IDriverScanner
	{
		/// <summary>
		/// WMI access used by every scan method; it is the only instance state and is set once in
		/// the constructor.
		/// </summary>
		private readonly IWmiScanner _wmiScanner;

		/// <summary>
		/// Creates a new instance of <see cref="DriverScanner"/>.
		/// </summary>
		/// <param name="wmiScanner"></param>
		public DriverScanner(IWmiScanner wmiScanner)
		{
			// Rejecting null here means no scan method needs its own null check before calling
			// GetWmi.
			_wmiScanner = wmiScanner ?? throw new ArgumentNullException(nameof(wmiScanner));
		}

		/// <summary>
		/// Gets the service driver devices.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="serverName">Name of the server.</param>
		/// <returns></returns>
		public IEnumerable<SystemDriver> ScanSystemDrivers(WmiScanningTarget target, string serverName)
		{
			// Starts as an empty list so that a caught failure returns an empty sequence rather
			// than null.
			IEnumerable<SystemDriver> results = new List<SystemDriver>();

			try
			{
				// Names are taken from SystemDriver members with nameof, so renaming a member also
				// changes the WMI property that is requested.
				string[] properties =
				{
					nameof(SystemDriver.StartName), nameof(SystemDriver.StartMode), nameof(SystemDriver.State), nameof(SystemDriver.Status),
					nameof(SystemDriver.Caption), nameof(SystemDriver.Description), nameof(SystemDriver.Started), nameof(SystemDriver.Name),
					nameof(SystemDriver.PathName), nameof(SystemDriver.ServiceType), nameof(SystemDriver.ErrorControl), nameof(SystemDriver.AcceptPause),
					nameof(SystemDriver.AcceptStop), nameof(SystemDriver.ExitCode), nameof(SystemDriver.ProcessId), nameof(SystemDriver.TagId),
					nameof(SystemDriver.DesktopInteract)
				};

				// Select is not followed by ToList, so ToObject runs only when the caller
				// enumerates the result, after this try block has exited; ScanPrinterDrivers
				// builds its list inside the try instead.
				results = _wmiScanner.GetWmi(serverName, target, WmiScanningType.Query, WmiScanningNames.OS_DRIVER, properties)
									 .Select(x => x.ToObject<SystemDriver>());
			}
			catch (Exception ex)
			{
				Logger.Error($"[StacktraceScanning] [{nameof(ScanSystemDrivers)}] Error scanning drivers for {target.AssetName} ({target.AssetId})", ex);
			}

			return results;
		}

		/// <summary>
		/// Gets the system driver pnp entities.
		/// </summary>
		/// <param name="target">The target.</param>
		/// <param name="serverName">Name of the server.</param>
		/// <returns></returns>
		public IEnumerable<SystemDriverPnpEntity> ScanSystemDriverPnPEntities(WmiScanningTarget target, string serverName)
		{
			IEnumerable<SystemDriverPnpEntity> results = new List<SystemDriverPnpEntity>();

			try
			{
				// Only the service name and the driver name are requested for each PnP entity.
				string[] properties = { nameof(SystemDriverPnpEntity.Service), nameof(SystemDriverPnpEntity.DriverName) };

				results = _wmiScanner.GetWmi(serverName, target, WmiScanningType.Query, WmiScanningNames.OS_PNP_ENTITY, properties)
									 .Select(x => x.ToObject<SystemDriverPnpEntity>());
			}
			catch (Exception ex)
			{
				Logger.Error($"[StacktraceScanning] [{nameof(ScanSystemDriverPnPEntities)}] Error scanning drivers for {target.AssetName} ({target.AssetId})", ex);
			}

			return results;
		}

		/// <summary>
		/// Normal printer scanning with an SWbemServices to an older windows. This will not include PrinterDriverScanning.
		/// </summary>
		public IEnumerable<PrinterDriver> ScanPrinterDrivers(WmiScanningTarget target, string serverName)
		{
			IEnumerable<PrinterDriver> results = new List<PrinterDriver>();

			try
			{
				// The names come from PrinterDriverUni members, while each result is converted to
				// PrinterDriver.
				string[] properties =
				{
					nameof(PrinterDriverUni.Caption), nameof(PrinterDriverUni.ConfigFile), nameof(PrinterDriverUni.DataFile), nameof(PrinterDriverUni.Datatype),
					nameof(PrinterDriverUni.DefaultDatatype), nameof(PrinterDriverUni.DependentFiles), nameof(PrinterDriverUni.Description),
					nameof(PrinterDriverUni.Driverpath), nameof(PrinterDriverUni.Environment), nameof(PrinterDriverUni.FilePath), nameof(PrinterDriverUni.FullPath),
					nameof(PrinterDriverUni.Help), nameof(PrinterDriverUni.InfName), nameof(PrinterDriverUni.Language), nameof(PrinterDriverUni.Manufacturer), nameof(PrinterDriverUni.Model),
					nameof(PrinterDriverUni.Monitor), nameof(PrinterDriverUni.Monitorname), nameof(PrinterDriverUni.Name), nameof(PrinterDriverUni.PreviousNames),
					nameof(PrinterDriverUni.PrinterPath), nameof(PrinterDriverUni.SupportedPlatform), nameof(PrinterDriverUni.Version),
					nameof(PrinterDriverUni.Provider)
				};

				// ToList forces conversion inside the try, so conversion errors also reach the
				// catch blocks below and the caller receives a finished list.
				results = _wmiScanner.GetWmi(serverName, target, WmiScanningType.Query, WmiScanningNames.OS_PRINTER_DRIVER, properties)
									 .Select(x => x.ToObject<PrinterDriver>()).ToList();
			}
			catch (ManagementException ex)
			{
				// The error details object is disposed before the status check, so it is released
				// whichever branch follows.
				ex.ErrorInformation?.Dispose();
				// A Failed status returns null, so callers can tell this case apart from an empty
				// result. Any other ManagementException code is neither logged nor rethrown and
				// ends with the empty list.
				if (ex.ErrorCode == ManagementStatus.Failed)
				{
					Logger.LogSection(LogSection.StacktracePrinterScanning, LogLevel.Debug, $"[StacktraceScanning] [{nameof(ScanPrinterDrivers)}] Error scanning printer drivers for {target.AssetName} ({target.AssetId}), {ex.GetInnermostExceptionMessage()}");
					return null;
				}
			}
			catch (Exception ex)
			{
				Logger.Error($"[StacktraceScanning] [{nameof(ScanPrinterDrivers)}] Error scanning printer drivers for {target.AssetName} ({target.AssetId})", ex);
			}

			return results;
		}

		/// <summary>
		/// Scan the printer information from WMI.
		/// </summary>
		/// <remarks>This is for newer Windows versions that will include the PrinterDriverDevice.</remarks>
		public IEnumerable<PrinterDriverDevice> ScanDriverForDevice(WmiScanningTarget target, string serverName)
		{
			var properties = new[] { nameof(PrinterDriverDevice.Antecedent), nameof(PrinterDriverDevice.Dependent) };

			// There is no try block here, so any exception from GetWmi reaches the caller, unlike
			// the other scan methods, which log and return an empty list.
			return _wmiScanner.GetWmi(serverName, target, WmiScanningType.Query, WmiScanningNames.OS_DRIVER_FOR_DEVICE, properties)
									.Select(x => x.ToObject<PrinterDriverDevice>());
		}

		/// <summary>
		/// Gets printer driver properties by executing queries in the registry.
		/// </summary>
		/// <param name="printerDataList"></param>
		/// <param name="scope"></param>
		/// <param name="connectionOptions"></param>
		/// <returns></returns>
		public IEnumerable<PrinterDriver> CompletePrinterDriverDataInListWithRegistryData(List<PrinterDriver> printerDataList, ManagementScope scope, ConnectionOptions connectionOptions)
		{
			// Drivers are updated in place and the same list instance is returned, so the caller's
			// list holds the registry data even if the return value is ignored.
			foreach (PrinterDriver driver in printerDataList)
			{
				// The key name is the driver name up to the first comma, e.g. "HP Universal
				// Printing,3,Windows x64" gives "HP Universal Printing"; a name without commas is used whole. A null Name throws
				// and aborts the whole loop.
				int firstSpaceIndex = driver.PrinterDriverUni.Name.IndexOf(",", StringComparison.InvariantCultureIgnoreCase);
				string eventSourcePrintCompleteString = firstSpaceIndex < 0
					? driver.PrinterDriverUni.Name
					: driver.PrinterDriverUni.Name.Substring(0, firstSpaceIndex);
				// With SupportedPlatform "Windows x64" and Version 3, the key becomes
				// SYSTEM\CurrentControlSet\Control\Print\Environments\Windows
				// x64\Drivers\Version-3\HP Universal Printing, read from HKEY_LOCAL_MACHINE by the
				// helper below.
				string registryPath = $@"SYSTEM\CurrentControlSet\Control\Print\Environments\{driver.PrinterDriverUni.SupportedPlatform}\" +
									  $@"Drivers\Version-{driver.Version}\{eventSourcePrintCompleteString}";
				Logger.LogSection(LogSection.StacktracePrinterScanning, LogLevel.Debug, $"Getting registry data for printer driver named {driver.PrinterDriverUni.Name}." +
					$" Opening key: {registryPath}");

				// Each value is a separate remote registry read; a missing value yields null,
				// except that Manufacturer and Provider keep what WMI supplied.
				driver.DriverVersion = GetRegistryValueWithWmi(registryPath, "DriverVersion", scope, connectionOptions);
				// The date arrives as text. GetDateTimeFromString turns it into a DateTime or
				// null, and a value it cannot use only logs a warning instead of stopping the
				// loop.
				string driverDateString = GetRegistryValueWithWmi(registryPath, "DriverDate", scope, connectionOptions);
				driver.DriverDate = GetDateTimeFromString(driverDateString);
				driver.HardwareId = GetRegistryValueWithWmi(registryPath, "HardwareID", scope, connectionOptions);
				driver.InfPath = GetRegistryValueWithWmi(registryPath, "InfPath", scope, connectionOptions);
				driver.PrinterDriverUni.Manufacturer = GetRegistryValueWithWmi(registryPath, "Manufacturer", scope, connectionOptions) ?? driver.PrinterDriverUni.Manufacturer;
				driver.PrinterEnvironment = GetRegistryValueWithWmi(registryPath, "Printer Environment", scope, connectionOptions);
				driver.PrintProcessor = GetRegistryValueWithWmi(registryPath, "Print Processor", scope, connectionOptions);
				driver.PrinterDriverUni.Provider = GetRegistryValueWithWmi(registryPath, "Provider", scope, connectionOptions) ?? driver.PrinterDriverUni.Provider;

				Logger.LogSection(LogSection.StacktracePrinterScanning, LogLevel.Debug, $"Got registry data for printer driver named {driver.PrinterDriverUni.Name}: {driver.RegistryScannedDataString()}");
			}

			return printerDataList;
		}

		/// <summary>
		/// Reads one value from HKEY_LOCAL_MACHINE through WmiUtils with the caller's scope and
		/// options. Returns its text form, or null when WmiUtils returns null.
		/// </summary>
		private static string GetRegistryValueWithWmi(string lastPartOfRegpath, string valueName, ManagementScope scope, ConnectionOptions connectionOptions)
		{
			object value = WmiUtils.GetRegistryValueWithWmi(lastPartOfRegpath, valueName, scope, connectionOptions, RegHive.HKEY_LOCAL_MACHINE, true);

			return value?.ToString();
		}

		/// <summary>
		/// The registry string, which may be null, goes to GetDbValidatedDateTime. Any exception it
		/// throws is logged as a warning and turned into null, so one bad date never aborts the
		/// enrichment loop.
		/// </summary>
		private static DateTime? GetDateTimeFromString(string input)
		{
			try
			{
				return DateTimeServiceHelper.GetDbValidatedDateTime(input);
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.StacktracePrinterScanning, LogLevel.Warning, ex, $"Error creating DateTime object from value received from Registry value.");
			}

			return null;
		}

		/// <summary>
		/// Third option for printer driver scanning.
		/// </summary>
		/// <param name="target"></param>
		/// <param name="serverName"></param>
		/// <returns></returns>
		public IEnumerable<PnpSignedDriver> ScanPnpSignedDrivers(WmiScanningTarget target, string serverName)
		{
			IEnumerable<PnpSignedDriver> results = new List<PnpSignedDriver>();

			try
			{
				// Four of these names come from WmiRegistryNames constants rather than
				// PnpSignedDriver members, so renaming a member does not change them.
				string[] properties =
				{
					nameof(PnpSignedDriver.DeviceName), nameof(PnpSignedDriver.Description), nameof(PnpSignedDriver.DeviceClass), nameof(PnpSignedDriver.DeviceId),
					nameof(PnpSignedDriver.DeviceManufacturer), nameof(PnpSignedDriver.DriverDate), nameof(PnpSignedDriver.DriverVersion), nameof(PnpSignedDriver.FriendlyName),
					nameof(PnpSignedDriver.HardwareId), nameof(PnpSignedDriver.InfName), nameof(PnpSignedDriver.IsSigned), nameof(PnpSignedDriver.Location),
					nameof(PnpSignedDriver.PDO), nameof(PnpSignedDriver.Signer), WmiRegistryNames.RegAdminName, WmiRegistryNames.RegDriverDescProp,
					WmiRegistryNames.RegDriverFileProp, WmiRegistryNames.RegDriverVersion, nameof(PnpSignedDriver.DataFilePath)
				};

				results = _wmiScanner.GetWmi(serverName, target, WmiScanningType.Query, WmiScanningNames.OS_PNP_SIGNED_DRIVER, properties)
									 .Select(x => x.ToObject<PnpSignedDriver>());
			}
			catch (Exception ex)
			{
				// Failures are logged as a warning in the printer scanning section, not as an
				// error, and the empty list is returned.
				Logger.LogSection(LogSection.StacktracePrinterScanning, LogLevel.Warning, ex, $"[StacktraceScanning] [{nameof(ScanPnpSignedDrivers)}] Error scanning Pnp signed drivers for {target.AssetName} ({target.AssetId})");
			}

			return results;
		}

		/// <summary>
		/// Splits the input on the delimiter. When there are exactly two parts and the second is
		/// wrapped in single quotes, it returns the text between the quotes; otherwise it returns
		/// the input unchanged. For '=' and Name='abc' the result is abc, while a=b=c has three
		/// parts and comes back as is.
		/// </summary>
		private static string StringConvert(char delimeter, string input)
		{
			string[] splitted = input.Split(delimeter);

			if (splitted.Length != 2)
			{
				return input;
			}

			if (splitted[1].StartsWith("'") && splitted[1].EndsWith("'"))
			{
				return splitted[1].Substring(1, splitted[1].Length - 2);
			}

			return input;
		}
	}
}
