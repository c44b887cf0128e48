/*
 * Fetches prtconf output by two commands, the bare name and /usr/sbin/prtconf. Each result is
 * cleaned with CleanCommandResult and then checked by its own validator method before the cleaned
 * text is returned.
 */
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Commands.Common;

public class PrtconfCommandCommon(IProcessorCommandsValidator processorCommandsValidator) : IPrtconfCommandCommon
{
    public string GetPrtconfData(IDataSource dataSource)
    {
        var prtconfCommandResult = dataSource.RunCommand("prtconf", false);
        // Empty output turns into null here, before the validator runs.
        prtconfCommandResult.Output = CommandHelper.CleanCommandResult(prtconfCommandResult.Output);
        processorCommandsValidator.ValidatePrtconfCommand(prtconfCommandResult);
        return prtconfCommandResult.Output;
    }

    public string GetUsrSbinPrtconfData(IDataSource dataSource)
    {
        var usrSbinPrtconfCommandResult = dataSource.RunCommand("/usr/sbin/prtconf", false);
        usrSbinPrtconfCommandResult.Output = CommandHelper.CleanCommandResult(usrSbinPrtconfCommandResult.Output);
        // This uses the validator method for the absolute path, not the one for bare prtconf.
        processorCommandsValidator.ValidateUsrSbinPrtconfCommand(usrSbinPrtconfCommandResult);
        return usrSbinPrtconfCommandResult.Output;
    }
}
