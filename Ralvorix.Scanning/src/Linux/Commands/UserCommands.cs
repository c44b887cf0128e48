/*
 * Reads local account data from a Linux host by running shell commands through an IDataSource and
 * handing their output to IUserParser. GetUserUidMinMax pulls the UID_MIN and UID_MAX lines from
 * /etc/login.defs, and its DTO is the bounds argument that GetUsersWithCatPasswd passes to the
 * parser with the /etc/passwd text. Both methods follow the same steps: log the raw output,
 * validate the CommandResult, then parse it. Any exception thrown in the try block is logged and
 * replaced by an empty list or a default DTO.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using JetBrains.Annotations;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands
{
	/// <inheritdoc />
	public class UserCommands : IUserCommands
	{
		/// <summary>
		/// Turns raw command output into LinuxUser lists and UID bounds; the constructor requires
		/// it to be non-null.
		/// </summary>
		private readonly IUserParser userParser;
		/// <summary>
		/// Checks each CommandResult before it reaches the parser.
		/// </summary>
		private readonly IUserCommandsValidator userCommandsValidator;

		/// <inheritdoc />
		public UserCommands([NotNull] IUserParser userParser, IUserCommandsValidator userCommandsValidator)
		{
			this.userParser = userParser ?? throw new ArgumentNullException(nameof(userParser));
			this.userCommandsValidator = userCommandsValidator;
		}

		/// <summary>
		/// Gets all Linux users from cat /etc/passwd command and userUidMinMax.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <param name="userUidMinMax">The user uid min and uid max.</param>
		/// <returns>All Linux users from cat /etc/passwd command; empty on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/UserCommands.cs D.UserCommands IQIQ GetUsersWithCatPasswd IQID 1068175807</IQID>
		public List<LinuxUser> GetUsersWithCatPasswd([NotNull] IDataSource dataSource, [NotNull] UserUidMinMaxDto userUidMinMax)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_UserCommands_GetUsersWithCatPasswd_called_, LoggingType.Remote);
			try
			{
				// The command runs with the second argument false, unlike the sudo lvs, pvs and
				// vgs calls elsewhere that pass true.
				CommandResult result = dataSource.RunCommand("cat /etc/passwd", false);
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-4:" + result.Output, LoggingType.Remote);

				// Validation runs before parsing, so output it rejects never reaches the parser;
				// if it throws, a catch below returns an empty list.
				userCommandsValidator.ValidateCatPasswdCommand(result);

				List<LinuxUser> usersResult = userParser.ParseUsersFromGetentPasswd(result.Output, userUidMinMax);

				// Filtering happens only when the setting is exactly "true" with string equality;
				// "True" or a missing key (null) keeps system users.
				if (ConfigurationManager.AppSettings["EXCLUDE_SYSTEM_USERS_FROM_LINUX_SCANNING"] == "true")
				{
					Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, $"Before removing system users count: {usersResult.Count}",
						LoggingType.Remote);
					// Keeps users whose IsSystemUser is false and builds a new list; the log lines
					// around it record the counts before and after.
					usersResult = usersResult.Where(user => !user.IsSystemUser).ToList();
					Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, $"After removing system users count: {usersResult.Count}",
						LoggingType.Remote);
				}

				return usersResult;
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				// A LinuxException is logged only at Debug and gives the caller an empty list, the
				// same as a scan that found no users.
				return new List<LinuxUser>();
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<LinuxUser>();
			}
		}

		/// <summary>
		/// Executes cat /etc/login.defs | grep -E '\b(UID_MIN|UID_MAX)\b' | grep '[0-9]' command.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <returns>User uid min and uid max; an empty result on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/UserCommands.cs D.UserCommands IQIQ GetUserUidMinMax IQID 1068175808</IQID>
		public UserUidMinMaxDto GetUserUidMinMax([NotNull] IDataSource dataSource)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_UserCommands_GetUserUidMinMax_called_, LoggingType.Remote);
			try
			{
				// The C# "\\b" reaches grep as \b, so only whole words match: SYS_UID_MIN is
				// skipped because the underscore before UID is a word character. The second grep
				// keeps only lines that contain a digit.
				CommandResult result = dataSource.RunCommand("cat /etc/login.defs | grep -E '\\b(UID_MIN|UID_MAX)\\b' | grep '[0-9]'",
					false);
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-8:" + result.Output, LoggingType.Remote);

				userCommandsValidator.ValidateUidMinMaxCommand(result);

				return userParser.ParseUsersUidMinMaxCommand(result.Output);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				// On failure the caller gets a DTO built by its parameterless constructor instead
				// of null.
				return new UserUidMinMaxDto();
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new UserUidMinMaxDto();
			}
		}
	}
}
