/*
 * Finds graphics cards on a remote host by filtering PCI listings down to display-class devices
 * and passing the remaining text to IGraphicsCardParser. One method uses lspci, optionally under
 * sudo, and is checked by the injected validator. The other uses pciconf and is checked by
 * CommandHelper.ValidateResult. Both clean the output before validation and return an empty list
 * on any exception, logging a LinuxException at Verbose and others at Error.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands
{
    public class GraphicsCardCommands : IGraphicsCardCommands
    {
        private readonly IGraphicsCardParser _pciCardParser;
        private readonly IGraphicsCardCommandsValidator _graphCardCommandsValidator;

        public GraphicsCardCommands(IGraphicsCardParser pciCardParser, IGraphicsCardCommandsValidator graphicCardCommandsValidator)
        {
            _pciCardParser = pciCardParser ?? throw new ArgumentNullException(nameof(pciCardParser));
            _graphCardCommandsValidator = graphicCardCommandsValidator;
        }

        public List<LinuxGraphicsCard> GetGraphicCardsWithLspciVm(IDataSource dataSource, bool useSudo = false)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"GetGraphicCardsWithLspciVm{(useSudo? " with sudo": "")} start...");
            try
            {
                // The shell joins the quoted pieces into the pattern Class: "03[0-9]", which
                // matches PCI class codes 03xx, the display controller class. -B3 and -A6 keep
                // three lines before and six lines after each match, so the surrounding device
                // record reaches the parser.
                var commandResult = dataSource.RunCommand("lspci -vmmnn | grep -A6 -B3 'Class: \"'03'[0-9]"+ "\"'", useSudo);

                commandResult.Output = CommandHelper.CleanCommandResult(commandResult.Output);

                // Validation follows cleaning, so the validator sees the same text the parser will
                // get. It also receives the data source's user name.
                _graphCardCommandsValidator.ValidateLspciVmCommand(commandResult, dataSource.UserName);

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"Result: {commandResult.Output}");

                return _pciCardParser.ParseGraphicCardsFromLspciVm(commandResult.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return new List<LinuxGraphicsCard>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return new List<LinuxGraphicsCard>();
            }
        }

        public List<LinuxGraphicsCard> GetGraphicCardsWithPciconfLv(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, "GetGraphicCardsWithPciconfLv start...");
            try
            {
                // grep -B4 keeps the four lines before each line that matches the display class,
                // so the earlier fields of that device entry travel with it. RunCommand is told
                // not to use sudo.
                var commandResult = CommandHelper.CleanCommandResult(dataSource.RunCommand("pciconf -lv | grep -B4 'class    = display'", false).Output);
                CommandHelper.ValidateResult(commandResult);

                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, $"Result: {commandResult}");

                return _pciCardParser.ParseGraphicCardsFromPciconfLv(commandResult);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Verbose, e.GetInnermostExceptionMessage());
                return new List<LinuxGraphicsCard>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.LinuxCommands, LogLevel.Error, e.GetInnermostExceptionMessage());
                return new List<LinuxGraphicsCard>();
            }
        }
    }
}
