/*
 * Runs lastlog on a Linux host and parses its output into LinuxUserLogon records. The raw text is
 * logged, checked with CommandHelper.ValidateResult and then passed to IUserLogonParser. Any
 * exception thrown in the try block is logged and replaced by an empty list.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands
{
	/// <inheritdoc />
	public class UserLogonCommands : IUserLogonCommands
	{
		private readonly IUserLogonParser userLogonParser;

		/// <inheritdoc />
		public UserLogonCommands([NotNull] IUserLogonParser userLogonParser)
		{
			this.userLogonParser = userLogonParser ?? throw new ArgumentNullException(nameof(userLogonParser));
		}

		/// <summary>
		/// Returns the all users and list logon in the linux system.
		/// </summary>
		/// <param name="dataSource">The linux data source.</param>
		/// <returns>Returns all Linux logon users; empty on exception.</returns>
		/// <IQID>Method IQIQ Linux.Commands/UserLogonCommands.cs D.UserLogonCommands IQIQ GetUsersWithLastLog IQID 1068175821</IQID>
		public List<LinuxUserLogon> GetUsersWithLastLog([NotNull] IDataSource dataSource)
		{
			Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
				Linux.Discovery_LinuxCommands_UserLogonCommands_GetUsersWithLastLog_called_, LoggingType.Remote);
			try
			{
				// Only the Output text is kept from the command result; the string check below
				// sees nothing else.
				string result = dataSource.RunCommand("lastlog", false).Output;
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug, "LX-7:" + result, LoggingType.Remote);

				// The string is checked before parsing, so text this check rejects never reaches
				// the parser and ends in a catch below.
				CommandHelper.ValidateResult(result);

				return userLogonParser.ParseLinuxUserLogonsCommand(result);
			}
			catch (LinuxException linuxException)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Debug,
					linuxException.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				// A LinuxException is logged at Debug and yields an empty list, which callers
				// cannot tell apart from a host with no logons.
				return new List<LinuxUserLogon>();
			}
			catch (Exception ex)
			{
				Logger.LogSection(LogSection.LinuxCommands, LogLevel.Critical,
					ex.GetInnermostExceptionMessage(string.Empty), LoggingType.Remote);
				return new List<LinuxUserLogon>();
			}
		}
	}
}
