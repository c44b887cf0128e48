using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands
{
	/// <inheritdoc />
	public class VolumeCommands : IVolumeCommands
	{
		private readonly IVolumeParser volumeParser;
		private readonly IHalCommandsCommon halCommandsCommon;
		private readonly IVolumeCommandsValidator volumeCommandsValidator;

		/// <inheritdoc />
		public VolumeCommands([NotNull] IVolumeParser volumeParser, IHalCommandsCommon halCommandsCommon, IVolumeCommandsValidator volumeCommandsValidator)
		{
			// Only volumeParser is null-checked; a null halCommandsCommon or validator shows up
			// later, when the first call that uses it fails.
			this.volumeParser = volumeParser ?? throw new ArgumentNullException(nameof(volumeParser));
			this.halCommandsCommon = halCommandsCommon;
			this.volumeCommandsValidator = volumeCommandsValidator;
		}

		/// <summary>
		/// Gets the logical volumes with a single lvs command.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <returns>A list of logical volumes; empty on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetLogicalVolumesWithLvs IQID 1282323203</IQID>
		public List<LinuxLogicalVolume> GetLogicalVolumesWithLvs([NotNull] IDataSource dataSource)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetLogicalVolumesWithLvs_called_, LoggingType.Remote);
			try
			{
				// Runs elevated through sudo bash -c with the command inside single quotes, so
				// CommandConstants.LvsCommandWithColumns must not itself contain a single quote or
				// the wrapper breaks.
				CommandResult result = dataSource.RunCommand(
					$"sudo bash -c '{CommandConstants.LvsCommandWithColumns}'", true);

				// Cleaning comes before validation and parsing, so both see the same text that is
				// later logged; the raw output is not kept.
				result.Output = CommandHelper.CleanCommandResult(result.Output);

				volumeCommandsValidator.ValidateLvsCommand(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-29:" + result.Output, LoggingType.Remote);

				return volumeParser.ParseLogicalVolumesFromLvs(result.Output);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<LinuxLogicalVolume>();
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<LinuxLogicalVolume>();
			}
		}

		/// <summary>
		/// Gets the physical volumes with a single pvs command.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <returns>A list of physical volumes; empty on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetPhysicalVolumesWithPvs IQID 1282323204</IQID>
		public List<LinuxPhysicalVolume> GetPhysicalVolumesWithPvs([NotNull] IDataSource dataSource)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetPhysicalVolumesWithPvs_called_, LoggingType.Remote);
			try
			{
				// Same sudo wrapper as the lvs call; the pvs column list must also be free of
				// single quotes.
				CommandResult result = dataSource.RunCommand(
					$"sudo bash -c '{CommandConstants.PvsCommandWithColumns}'", true);

				result.Output = CommandHelper.CleanCommandResult(result.Output);

				volumeCommandsValidator.ValidatePvsCommand(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-30:" + result.Output, LoggingType.Remote);

				return volumeParser.ParsePhysicalVolumesFromPvs(result.Output);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<LinuxPhysicalVolume>();
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<LinuxPhysicalVolume>();
			}
		}

		/// <summary>
		/// Gets the volume groups with a single vgs command.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <returns>A list of volume groups; empty on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetVolumeGroupsWithVgs IQID 1282323205</IQID>
		public List<LinuxVolumeGroup> GetVolumeGroupsWithVgs([NotNull] IDataSource dataSource)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetVolumeGroupsWithVgs_called_, LoggingType.Remote);
			try
			{
				// Same sudo wrapper as the lvs call; the vgs column list must also be free of
				// single quotes.
				CommandResult result = dataSource.RunCommand(
					$"sudo bash -c '{CommandConstants.VgsCommandWithColumns}'", true);
				result.Output = CommandHelper.CleanCommandResult(result.Output);

				volumeCommandsValidator.ValidateVgsCommand(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-31:" + result.Output, LoggingType.Remote);

				return volumeParser.ParseVolumeGroupsFromVgs(result.Output);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<LinuxVolumeGroup>();
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<LinuxVolumeGroup>();
			}
		}

		/// <summary>
		/// Check whether HAL is available.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <returns>TRUE if HAL is available; FALSE otherwise.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ IsHalAvailable IQID 1282323206</IQID>
		public bool IsHalAvailable([NotNull] IDataSource dataSource)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Info,
				ScanSources.Linux.CommonInfo_LinuxCommands_VolumeCommands_IsHalAvailable_IsHalAv, LoggingType.Remote);
			// No try/catch here, unlike the other methods: any exception from halCommandsCommon
			// reaches the caller. halCommandsCommon is not null-checked in the constructor.
			return halCommandsCommon.IsHalAvailable(dataSource);
		}

		/// <summary>
		/// Returns the volume names with a cat /etc/mtab command followed by HAL FindByProperty command (gives us a list of /org/freedesktop ...).
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <returns>A list of volume names; empty on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetVolumeNamesWithHalFindByProperty IQID 1282323207</IQID>
		public List<string> GetVolumeNamesWithHalFindByProperty([NotNull] IDataSource dataSource)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetVolumeNamesWithHalFindByProperty_called_, LoggingType.Remote);
			try
			{
				// Reads mount points (field 2 of /etc/mtab) and hands them to xargs -I one a line, so
				// {} in the grep pattern is replaced by each mount point in turn.
				string hallFindByPropertyCommand =
					@"cat /etc/mtab | cut -d ' ' -f2 | xargs -I {} sh -c ""lshal -m -Tr | grep -e '.*99.*{}.*'"" | grep org | sed 's|.*\(org.*\)|\1|' | awk '{print $1}'";
				string result = CommandHelper.CleanCommandResult(dataSource.RunCommand(hallFindByPropertyCommand, false).Output);

				CommandHelper.ValidateResult(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-25:" + result, LoggingType.Remote);
				return volumeParser.ParseVolumeNamesFromHallFindByProperty(result);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<string>();
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<string>();
			}
		}

		/// <summary>
		/// Gets the Volume Type from HAL GetProperty command, given a Vol Name.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <param name="volumeName">The volume name.</param>
		/// <returns>The parsed volume type or an empty string; null on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetTypeWithHalGetProperty IQID 1282323208</IQID>
		public string GetTypeWithHalGetProperty([NotNull] IDataSource dataSource, string volumeName)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetTypeWithHalGetProperty_called_,
				LoggingType.Remote);
			try
			{
				// The volume name is interpolated into a shell command line, so it must pass
				// through QuoteShellArgument; raw interpolation would let spaces or shell
				// metacharacters in the name split or extend the command.
				string getVolumeTypeCommand = $"lshal -m -Trs {QuoteShellArgument(volumeName)} | grep volume.fstype";
				string result = CommandHelper.CleanCommandResult(dataSource.RunCommand(getVolumeTypeCommand, false).Output);

				CommandHelper.ValidateResult(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-9:" + result, LoggingType.Remote);

				// Unlike the size getter, the whole matching grep line is returned, not just the
				// value after '='.
				return volumeParser.TrimTrailingNewline(result);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				// HAL getters return null on failure but may return an empty string on success, so
				// callers can tell "command failed" apart from "property absent".
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
		}

		/// <summary>
		/// Gets the Volume Size from HAL GetProperty command, given a Vol Name.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <param name="volumeName">The volume name.</param>
		/// <returns>The parsed volume size or empty; null on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetSizeWithHalGetProperty IQID 1282323209</IQID>
		public string GetSizeWithHalGetProperty([NotNull] IDataSource dataSource, string volumeName)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetSizeWithHalGetProperty_called_, LoggingType.Remote);
			try
			{
				// Braces are doubled because of the interpolated string: awk receives '{print
				// $1}', so only the first size value survives when several lines match.
				string getVolumeSizeCommand =
					$"lshal -m -Trs {QuoteShellArgument(volumeName)} | grep volume.size | cut -d'=' -f2 | tr '\\n' ' ' | awk '{{print $1}}'";
				string result = CommandHelper.CleanCommandResult(dataSource.RunCommand(getVolumeSizeCommand, false).Output);

				CommandHelper.ValidateResult(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-10:" + result, LoggingType.Remote);

				return volumeParser.ParseSizeFromHalGetProperty(result);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
		}

		/// <summary>
		/// Gets the volume Mounted status from HAL GetProperty command, given a Vol Name.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <param name="volumeName">The volume name.</param>
		/// <returns>The parsed volume Mounted status or empty; null on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetMountedWithHalGetProperty IQID 1282323210</IQID>
		public string GetMountedWithHalGetProperty([NotNull] IDataSource dataSource, string volumeName)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetMountedWithHalGetProperty_called_,
				LoggingType.Remote);
			try
			{
				string getVolumeMountedCommand = $"lshal -m -Trs {QuoteShellArgument(volumeName)} | grep volume.is_mounted";
				string result = CommandHelper.CleanCommandResult(dataSource.RunCommand(getVolumeMountedCommand, false).Output);

				CommandHelper.ValidateResult(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-11:" + result, LoggingType.Remote);

				return volumeParser.TrimTrailingNewline(result);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
		}

		/// <summary>
		/// Gets the volume Path from HAL GetProperty command, given a Vol Name.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <param name="volumeName">The volume name.</param>
		/// <returns>The Volume path or empty; null on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetPathWithHalGetProperty IQID 1282323211</IQID>
		public string GetPathWithHalGetProperty([NotNull] IDataSource dataSource, string volumeName)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetPathWithHalGetProperty_called_, LoggingType.Remote);
			try
			{
				string getVolumePathCommand = $"lshal -m -Trs {QuoteShellArgument(volumeName)} | grep volume.originating_device";
				string result = CommandHelper.CleanCommandResult(dataSource.RunCommand(getVolumePathCommand, false).Output);

				CommandHelper.ValidateResult(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-12:" + result, LoggingType.Remote);

				return volumeParser.TrimTrailingNewline(result);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
		}

		/// <summary>
		/// Gets the Mount Point from HAL GetProperty command, given a Vol Name.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <param name="volumeName">The volume name.</param>
		/// <returns>The mount point or empty; null on Exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetMountPointWithHalGetProperty IQID 1282323212</IQID>
		public string GetMountPointWithHalGetProperty([NotNull] IDataSource dataSource, string volumeName)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetMountPointWithHalGetProperty_called_, LoggingType.Remote);
			try
			{
				string getVolumeMountPointCommand =
					$"lshal -m -Trs {QuoteShellArgument(volumeName)} | grep volume.mount_point";
				string result = CommandHelper.CleanCommandResult(dataSource.RunCommand(getVolumeMountPointCommand, false).Output);

				CommandHelper.ValidateResult(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-21:" + result, LoggingType.Remote);

				return volumeParser.TrimTrailingNewline(result);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
		}

		/// <summary>
		/// Gets the volume Label from HAL GetProperty command, given a Vol Name.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <param name="volumeName">The volume name.</param>
		/// <returns>The volume Label or empty; null on Exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/VolumeCommands.cs D.VolumeCommands IQIQ GetLabelWithHalGetProperty IQID 1282323213</IQID>
		public string GetLabelWithHalGetProperty([NotNull] IDataSource dataSource, string volumeName)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_VolumeCommands_GetLabelWithHalGetProperty_called_, LoggingType.Remote);
			try
			{
				string getVolumeLabelCommand = $"lshal -m -Trs {QuoteShellArgument(volumeName)} | grep volume.label";
				string result = CommandHelper.CleanCommandResult(dataSource.RunCommand(getVolumeLabelCommand, false).Output);

				CommandHelper.ValidateResult(result);

				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-15:" + result, LoggingType.Remote);

				return volumeParser.TrimTrailingNewline(result);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return null;
			}
		}

		/// <summary>
		/// Wraps a value in single quotes so the shell treats it as one literal argument.
		/// </summary>
		/// <param name="value">The value to quote.</param>
		/// <returns>The quoted value.</returns>
		private static string QuoteShellArgument(string value)
		{
			// Doubles nothing and escapes nothing but the single quote: each ' becomes '\'' (close
			// quote, escaped quote, reopen), so a name like a'b goes out as 'a'\''b' and stays one
			// literal argument. A null name becomes '' rather than throwing.
			return "'" + (value ?? string.Empty).Replace("'", "'\\''") + "'";
		}
	}
}
