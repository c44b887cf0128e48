/*
 * Collects a host's PCI card list by running a shell command through an IDataSource, cleaning and
 * checking the output, and handing the text to the injected parser. Each public method follows the
 * same path: log, run the command, clean, validate, log the output, parse. The parser and
 * validator set in the constructor are the only state. Any exception raised along the way is
 * logged and turned into an empty list. The methods differ in the command used: lspci, a
 * PATH-searching lspci, the AIX lsdev listing, or pciconf.
 */
using System;
using System.Collections.Generic;
using Ralvorix.IScanning.Linux.Commands;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.Scanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.Exceptions;
using Ralvorix.Scanning.Linux.Validators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.DataSource;
using Ralvorix.Service.Utilities.Exceptions;

namespace Ralvorix.Scanning.Linux.Commands
{
    public class PciCardCommands : IPciCardCommands
    {
        private readonly IPciCardParser pciCardParser;
        private readonly IPciCardCommandsValidator pciCardCommandsValidator;

        public PciCardCommands(IPciCardParser pciCardParser, IPciCardCommandsValidator pciCardCommandsValidator)
        {
            // A missing parser fails construction at once, rather than on the first scan.
            this.pciCardParser = pciCardParser ?? throw new ArgumentNullException(nameof(pciCardParser));
            this.pciCardCommandsValidator = pciCardCommandsValidator;
        }

        public List<LinuxPciCard> GetPciCardsWithLspciVm(IDataSource dataSource, bool useSudo = false)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, "Getting PCI card info using lspci -vm " + (useSudo ? "with sudo" : " without sudo"));

            try
            {
                // The command runs in a subshell, and useSudo is passed through to the data
                // source.
                var result = dataSource.RunCommand("(lspci -vm)", useSudo);
                result.Output = CommandHelper.CleanCommandResult(result.Output);
                // The data source's user name is passed to the validator along with the cleaned
                // result.
                pciCardCommandsValidator.ValidateLspciCommand(result, dataSource.UserName);
                Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, "PCI card info output: " + result.Output);

                // Only reached when validation did not throw.
                return pciCardParser.ParsePciCardsFromLspciVm(result.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, e.GetInnermostExceptionMessage(string.Empty));
                return new List<LinuxPciCard>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.Error, e.GetInnermostExceptionMessage(string.Empty));
                return new List<LinuxPciCard>();
            }
        }

        public List<LinuxPciCard> GetAixPciCardsWithLsdev(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, "Getting PCI card info using lsdev -C");

            try
            {
                // The three lsdev listings cover adapters, processors and, through a
                // case-insensitive grep, memory controllers. awk prints the first, last and third
                // whitespace fields joined by commas, so "ent0 Available 00-08 Ethernet Adapter"
                // becomes "ent0,Adapter,00-08". uniq only drops adjacent duplicate lines. Because
                // of the &&, a failing adapter listing stops the later listings. Sudo is never
                // used here.
                var result = dataSource.RunCommand("(lsdev -C -c adapter && lsdev -Cc processor && lsdev -Cc memory | grep -i 'Memory Controller') | awk '{print $1\",\"$NF\",\"$3}' | uniq", false);
                result.Output = CommandHelper.CleanCommandResult(result.Output);
                // Uses the lsdev-specific check, which takes only the result and no user name.
                pciCardCommandsValidator.ValidateLsdevAdapterCommand(result);
                Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, "PCI card info output: " + result.Output);

                return pciCardParser.ParseAixPciCardsFromLsdev(result.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, e.GetInnermostExceptionMessage(string.Empty));
                return new List<LinuxPciCard>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.Error, e.GetInnermostExceptionMessage(string.Empty));
                return new List<LinuxPciCard>();
            }
        }

        public List<LinuxPciCard> GetPciCardsWithPciconfLv(IDataSource dataSource)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, "Getting PCI card info using pciconf -lv");

            try
            {
                // Only the output string is kept. It is checked with the shared
                // CommandHelper.ValidateResult rather than the injected validator.
                var pciCardCommandResult = CommandHelper.CleanCommandResult(dataSource.RunCommand("(pciconf -lv)", false).Output);
                CommandHelper.ValidateResult(pciCardCommandResult);
                Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, "PCI card info output: " + pciCardCommandResult);

                return pciCardParser.ParsePciCardsFromPciconfLv(pciCardCommandResult);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, e.GetInnermostExceptionMessage(string.Empty));
                return new List<LinuxPciCard>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.Error, e.GetInnermostExceptionMessage(string.Empty));
                return new List<LinuxPciCard>();
            }
        }

        public List<LinuxPciCard> GetPciCardsWithSbinLspciVm(IDataSource dataSource, bool useSudo = false)
        {
            Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, "Getting PCI card info using lspci -vm " + (useSudo ? "with sudo" : " without sudo"));

            try
            {
                // PATH is extended so that which can find lspci in sbin directories. If which
                // fails, or lspci -vm itself exits non-zero, the || falls back to /usr/sbin/lspci
                // -vm.
                var result = dataSource.RunCommand("(PATH=$PATH:/sbin:/usr/sbin:/bin:/usr/bin which lspci >/dev/null && lspci -vm || /usr/sbin/lspci -vm)", useSudo);
                result.Output = CommandHelper.CleanCommandResult(result.Output);
                pciCardCommandsValidator.ValidateLspciCommand(result, dataSource.UserName);
                Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, "PCI card info output: " + result.Output);

                // The output is in the same lspci -vm format, so it shares the parser used by
                // GetPciCardsWithLspciVm.
                return pciCardParser.ParsePciCardsFromLspciVm(result.Output);
            }
            catch (LinuxException e)
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.HighVerbose, e.GetInnermostExceptionMessage(string.Empty));
                return new List<LinuxPciCard>();
            }
            catch (Exception e)
            {
                Logger.LogSection(LogSection.Scanner, LogLevel.Error, e.GetInnermostExceptionMessage(string.Empty));
                return new List<LinuxPciCard>();
            }
        }
    }
}
