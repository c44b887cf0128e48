/*
 * Finds the optical drives on a Linux host by running shell commands through an IDataSource and
 * passing the raw text to IOpticalDriveParser, which turns it into LinuxOpticalDrive objects or
 * plain strings. Each discovery method (hwinfo, /sbin/hwinfo, lshw, udevadm) runs its command,
 * cleans the output with CommandHelper, validates it, logs it and then parses it. Any exception
 * becomes an empty list or null, so a caller can try one source after another. The per-drive
 * getters query udev properties for a single name. Every caller-supplied value in a command line
 * goes through QuoteShellArgument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
namespace Ralvorix.Scanning.Linux.Commands
{
  public class OpticalDriveCommands : IOpticalDriveCommands
  {
    /// <summary>
    /// Turns command output into drive objects and name lists, and trims property values.
    /// </summary>
    readonly IOpticalDriveParser _opticalDriveParser;
    /// <summary>
    /// Used only by IsHalAvailable, which delegates the HAL check to it.
    /// </summary>
    readonly IHalCommandsCommon _halCommandsCommon;
    /// <summary>
    /// Checks lshw results; it receives the whole command result together with the connection's
    /// user name.
    /// </summary>
    readonly IOpticalDriveCommandsValidator _opticalDriveCommandsValidator;

    /// <summary>
    /// Throws ArgumentNullException when the parser or the HAL helper is null.
    /// </summary>
    public OpticalDriveCommands(IOpticalDriveParser opticalDriveParser, IHalCommandsCommon halCommandsCommon,
      IOpticalDriveCommandsValidator opticalDriveCommandsValidator)
    {
      _opticalDriveParser = opticalDriveParser ?? throw new ArgumentNullException(nameof(opticalDriveParser));
      _halCommandsCommon = halCommandsCommon ?? throw new ArgumentNullException(nameof(halCommandsCommon));
      _opticalDriveCommandsValidator = opticalDriveCommandsValidator;
    }

    /// <summary>
    /// The three hwinfo queries are joined with ';', so the shell runs all of them even when one
    /// fails. Their combined output reaches the parser as one string.
    /// </summary>
    public List<LinuxOpticalDrive> GetOpticalDrivesWithHwinfo(IDataSource dataSource)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
        "Get optical drives with hwinfo");
      try
      {
        var result = dataSource.RunCommand("hwinfo --cdrom;hwinfo --dvd;hwinfo --cdrw").Output;
        result = CommandHelper.CleanCommandResult(result);
        // A throw from validation lands in the catch blocks below, so an unusable output gives an
        // empty list rather than an exception.
        CommandHelper.ValidateResult(result);
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"Got output for hwinfo command --> {result}");
        var opticalDrives = _opticalDriveParser.ParseOpticalDrivesFromHwinfo(result);
        return opticalDrives;
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"Error getting information: {ex.GetInnermostExceptionMessage()}");
        return new List<LinuxOpticalDrive>();
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error,
          $"Error getting information: {ex.GetInnermostExceptionMessage()}");
        return new List<LinuxOpticalDrive>();
      }
    }

    /// <summary>
    /// Same flow as GetOpticalDrivesWithHwinfo, but calls the binary by its absolute /sbin path.
    /// </summary>
    public List<LinuxOpticalDrive> GetOpticalDrivesWithSbinHwinfo(IDataSource dataSource)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
        "Get optical drives with /sbin/hwinfo");
      try
      {
        var result = dataSource.RunCommand("/sbin/hwinfo --cdrom;/sbin/hwinfo --dvd;/sbin/hwinfo --cdrw").Output;
        result = CommandHelper.CleanCommandResult(result);
        CommandHelper.ValidateResult(result);
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"Got output for hwinfo command --> {result}");
        var opticalDrives = _opticalDriveParser.ParseOpticalDrivesFromHwinfo(result);
        return opticalDrives;
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"Error getting information: {ex.GetInnermostExceptionMessage()}");
        return new List<LinuxOpticalDrive>();
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error,
          $"Error getting information: {ex.GetInnermostExceptionMessage()}");
        return new List<LinuxOpticalDrive>();
      }
    }

    /// <summary>
    /// Unlike the hwinfo methods, this keeps the whole command result so the validator can see more
    /// than the text output.
    /// </summary>
    public List<LinuxOpticalDrive> GetOpticalDrivesWithLshw(IDataSource dataSource)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
        "Get optical drives with lshw");
      try
      {
        var result = dataSource.RunCommand("lshw -class disk");
        // Output is cleaned in place before validation, so the validator and the parser both see
        // the cleaned text.
        result.Output = CommandHelper.CleanCommandResult(result.Output);
        _opticalDriveCommandsValidator.ValidateLshwCommand(result, dataSource.UserName);
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"Got output for lshw command --> {result.Output}");
        var opticalDrives = _opticalDriveParser.ParseOpticalDrivesFromLshw(result.Output);
        return opticalDrives;
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"Error getting information: {ex.GetInnermostExceptionMessage()}");
        return new List<LinuxOpticalDrive>();
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error,
          $"Error getting information: {ex.GetInnermostExceptionMessage()}");
        return new List<LinuxOpticalDrive>();
      }
    }

    /// <summary>
    /// Builds one udev property block per block device whose name contains "sr", joins the blocks
    /// with "^^^" and gives them to the parser together with the output of one extra command.
    /// </summary>
    public List<LinuxOpticalDrive> GetOpticalDrivesWithUdevadm(IDataSource dataSource)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose, "Get optical drives with udevadm");
      // Declared outside the loop and reused for every device's property text.
      string result;
      try
      {
        // grep here is an unanchored substring match, so any /sys/block entry containing "sr" is
        // listed.
        var deviceList = dataSource.RunCommand("ls /sys/block/ | grep sr").Output;
        deviceList = CommandHelper.CleanCommandResult(deviceList);
        CommandHelper.ValidateResult(deviceList);
        var allInfo = new List<string>();
        // Splitting on '\n' with RemoveEmptyEntries drops blank lines. The Trim then strips any
        // trailing '\r' or spaces before the name is used.
        foreach (var deviceLine in deviceList.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
        {
          var device = deviceLine.Trim();
          if (string.IsNullOrEmpty(device)) continue;
          // A failure of this call is not caught per device. It reaches the outer catch and
          // discards the devices already collected.
          result = dataSource.RunCommand("udevadm info --query=property --name=" + QuoteShellArgument("/" + device)).Output;
          result = CommandHelper.CleanCommandResult(result);
          // A device whose property query returns nothing is skipped entirely. It adds no entry
          // and triggers no extra queries.
          if (string.IsNullOrEmpty(result)) continue;
          // Removes every "sr" from the name. For example, "sr0" becomes "0", and the
          // GetDeviceInfo calls then query the name "/0".
          var deviceName = device.Replace("sr", string.Empty);
          var dev = GetDeviceInfo(dataSource, deviceName, "dev");
          var di = GetDeviceInfo(dataSource, deviceName, "DISK_INFO");
          if (!string.IsNullOrEmpty(dev))
          {
            // "DEVNAME=" is appended directly after the cleaned property text, with no separator
            // added here.
            result = result + "DEVNAME=" + dev;
          }
          if (!string.IsNullOrEmpty(di))
          {
            // The value from the DISK_INFO lookup is added under the key ID_MODEL.
            result = result + "\r\nID_MODEL=" + di;
          }
          var dn = GetDeviceInfo(dataSource, deviceName);
          if (!string.IsNullOrEmpty(dn))
          {
            // The two-argument GetDeviceInfo returns the value of the first property line, and it
            // is appended under the key SF.
            result = result + "\r\nSF=" + dn;
          }
          allInfo.Add(result);
        }
        // Returns before the extra command runs when no device produced any property text.
        if (0 == allInfo.Count) return new List<LinuxOpticalDrive>();
        var cleaned = string.Join("^^^", allInfo);
        string troubles = string.Empty;
        // A failure of this command is swallowed and leaves the second parser argument as an empty
        // string, so the drives found above are still parsed.
        try
        {
          troubles = CommandHelper.CleanCommandResult(dataSource.RunCommand("/Scanner/OtherToolsPacages/lan_ip").Output);
        }
        catch { }
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose, $"Found information about {allInfo.Count} possible devices");
        return _opticalDriveParser.ParseOpticalDrivesFromUdevadm(cleaned, troubles);
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"Error getting information: {ex.GetInnermostExceptionMessage()}");
        return new List<LinuxOpticalDrive>();
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error,
          $"Error getting information: {ex.GetInnermostExceptionMessage()}");
        return new List<LinuxOpticalDrive>();
      }

    }

    /// <summary>
    /// Returns the mount point of a device, or null when it has none or any step fails.
    /// </summary>
    public string GetMountPointForDevice(IDataSource dataSource, string devicePath)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
        $"Getting mount point for device: {devicePath}");
        try
      {
        // /proc/mounts lines have the form "device mountpoint type options ...". cut with a space
        // delimiter and -f2 keeps the second field. For example, "/dev/sr0 /media/cd iso9660 ro 0
        // 0" yields "/media/cd". grep matches substrings, so every matching line contributes a
        // field.
        var result = dataSource.RunCommand("cat /proc/mounts | grep " + QuoteShellArgument(devicePath) + " | cut -d\\  -f2 2>/dev/null").Output;
        result = CommandHelper.CleanCommandResult(result);
        // An empty result means nothing matched. It returns null before validation, because
        // validation would throw.
        if (string.IsNullOrWhiteSpace(result)) return null;
        // A throw from either check reaches the catch below and also yields null.
        CommandHelper.ValidateErrorMessages(result);
        CommandHelper.ValidatePrefixes(result);
        return result.Trim();
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"Error getting information: {ex.GetInnermostExceptionMessage()}");
        return null;
      }
    }

    /// <summary>
    /// Returns the value part of the first line of udevadm's property output for the given name, or
    /// null on empty output or any exception.
    /// </summary>
    static string GetDeviceInfo(IDataSource dataSource, string deviceName)
    {
      try
      {
        // cut -d= -f2- keeps everything after the first '='. For example, "A=b=c" yields "b=c".
        var result = dataSource.RunCommand("udevadm info --query=property --name=" + QuoteShellArgument("/" + deviceName) + " | head -1 | cut -d= -f2-").Output;
        result = CommandHelper.CleanCommandResult(result);
        return string.IsNullOrWhiteSpace(result) ? null : result.Trim();
      }
      catch { return null; }
    }

    /// <summary>
    /// Returns the value of the first property line that begins with propertyName and '='. It
    /// returns null when no line matches or any exception occurs.
    /// </summary>
    static string GetDeviceInfo(IDataSource dataSource, string deviceName, string propertyName)
    {
      try
      {
        // The "^" anchor and the trailing "=" keep the match to the exact key. For example, "dev"
        // matches "dev=..." but not "devpath=...".
        var result = dataSource.RunCommand("udevadm info --query=property --name=" + QuoteShellArgument("/" + deviceName) + " | grep " + QuoteShellArgument("^" + propertyName + "=") + " | head -1 | cut -d= -f2-").Output;
        result = CommandHelper.CleanCommandResult(result);
        return string.IsNullOrWhiteSpace(result) ? null : result.Trim();
      }
      catch { return null; }
    }

    /// <summary>
    /// POSIX single-quoting: each ' is replaced by '\'' (close the quote, add an escaped quote,
    /// reopen the quote) and the whole value is wrapped in single quotes. For example, a'b becomes
    /// 'a'\''b'. A null value becomes ''.
    /// </summary>
    static string QuoteShellArgument(string value)
    {
      return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
    }

    public bool IsHalAvailable(IDataSource dataSource)
    {
      // Logs at Info level, unlike the other entry points, and delegates the check itself.
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Info, "Checking if HAL is available");
      return _halCommandsCommon.IsHalAvailable(dataSource);
    }

    /// <summary>
    /// Lists /sys/block entries that match the pattern and does not query HAL.
    /// </summary>
    public List<string> GetOpticalDriveNamesWithHalFindByProperty(IDataSource dataSource)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
        "Getting optical drive names with udevadm");
      try
      {
        // The pattern is unanchored, so any name containing sr, cd, dvd or dvdr followed by digits
        // matches, for example "sr0" or "dvd1".
        var result = dataSource.RunCommand("ls /sys/block/ | grep -E '(sr|cd|dvd|dvdr)[0-9]+'").Output;
        result = CommandHelper.CleanCommandResult(result);
        CommandHelper.ValidateResult(result);
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"Got output for udevadm block device search --> {result}");
        return _opticalDriveParser.ParseOpticalDriveNamesFromHallFindByProperty(result);
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          ex.GetInnermostExceptionMessage());
        return new List<string>();
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error,
          ex.GetInnermostExceptionMessage());
        return new List<string>();
      }
    }

    /// <summary>
    /// Returns null when the lookup fails or validation rejects the output.
    /// </summary>
    public string GetVendorWithHalGetProperty(IDataSource dataSource, string driveName)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose, "Getting vendor with udevadm");
      try
      {
        // With -E the alternation matches either key. head -1 keeps whichever key udevadm prints
        // first, and cut -f2- keeps any '=' inside the value.
        var result = dataSource.RunCommand("udevadm info --query=property --name=" + QuoteShellArgument("/" + driveName) + " | grep -E \"^(ID_VENDOR_FROM_DATABASE|ID_VENDOR)=\" | head -1 | cut -d= -f2-").Output;
        result = CommandHelper.CleanCommandResult(result);
        CommandHelper.ValidateResult(result);
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"vendor name from udev: {result}");
        return _opticalDriveParser.TrimTrailingNewline(result);
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose, ex.GetInnermostExceptionMessage());
        return null;
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error, ex.GetInnermostExceptionMessage());
        return null;
      }
    }

    /// <summary>
    /// Follows the same steps as GetVendorWithHalGetProperty, using the model and product keys.
    /// </summary>
    public string GetProductWithHalGetProperty(IDataSource dataSource, string driveName)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose, "Getting product with udevadm");
      try
      {
        // The first of the three keys in udevadm's output order wins. The order inside the regex
        // does not decide which one is kept.
        var result = dataSource.RunCommand("udevadm info --query=property --name=" + QuoteShellArgument("/" + driveName) + " | grep -E \"^(ID_MODEL_FROM_DATABASE|ID_PRODUCT|ID_MODEL)=\" | head -1 | cut -d= -f2-").Output;
        result = CommandHelper.CleanCommandResult(result);
        CommandHelper.ValidateResult(result);
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"product name from udev: {result}");
        return _opticalDriveParser.TrimTrailingNewline(result);
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          ex.GetInnermostExceptionMessage());
        return null;
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error,
          ex.GetInnermostExceptionMessage());
        return null;
      }
    }

    /// <summary>
    /// Reads the DEVNAME property of the drive.
    /// </summary>
    public string GetPathWithHalGetProperty(IDataSource dataSource, string driveName)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose, "Getting path with udevadm");
      try
      {
        // There is no head -1, so several matching lines would all be returned. cut -f2 stops at
        // the next '='. For example, "DEVNAME=/dev/sr0" yields "/dev/sr0".
        var result = dataSource.RunCommand("udevadm info --query=property --name=" + QuoteShellArgument("/" + driveName) + " | grep \"^DEVNAME=\" | cut -d= -f2").Output;
        result = CommandHelper.CleanCommandResult(result);
        CommandHelper.ValidateResult(result);
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"drive path: {result}");
        return _opticalDriveParser.TrimTrailingNewline(result);
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          ex.GetInnermostExceptionMessage());
        return null;
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error,
          ex.GetInnermostExceptionMessage());
        return null;
      }
    }

    /// <summary>
    /// Reads ID_BUS in the same way as the path lookup. The value is returned trimmed but otherwise
    /// unchanged.
    /// </summary>
    public string GetBusWithHalGetProperty(IDataSource dataSource, string driveName)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose, "Getting bus with udevadm");
      try
      {
        var result = dataSource.RunCommand("udevadm info --query=property --name=" + QuoteShellArgument("/" + driveName) + " | grep \"^ID_BUS=\" | cut -d= -f2").Output;
        result = CommandHelper.CleanCommandResult(result);
        CommandHelper.ValidateResult(result);
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"drive bus (raw): {result}");
        return _opticalDriveParser.TrimTrailingNewline(result);
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          ex.GetInnermostExceptionMessage());
        return null;
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error,
          ex.GetInnermostExceptionMessage());
        return null;
      }
    }

    /// <summary>
    /// Reads the ID_FS_USAGE property. Despite the method name, it does not consult /proc/mounts.
    /// </summary>
    public string GetMountWithHalGetProperty(IDataSource dataSource, string driveName)
    {
      Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose, "Getting mount with udevadm");
      try
      {
        // For a drive without that property, grep prints nothing, and the validation below then
        // decides whether the result is null.
        var result = dataSource.RunCommand("udevadm info --query=property --name=" + QuoteShellArgument("/" + driveName) + " | grep \"^ID_FS_USAGE=\" | cut -d= -f2").Output;
        result = CommandHelper.CleanCommandResult(result);
        CommandHelper.ValidateResult(result);
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          $"drive mount: {result}");
        return _opticalDriveParser.TrimTrailingNewline(result);
      }
      catch (LinuxException ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Verbose,
          ex.GetInnermostExceptionMessage());
        return null;
      }
      catch (Exception ex)
      {
        Logger.LogSection(LogSection.WindowsScanner, LogLevel.Error,
          ex.GetInnermostExceptionMessage());
        return null;
      }
    }
  }
}
