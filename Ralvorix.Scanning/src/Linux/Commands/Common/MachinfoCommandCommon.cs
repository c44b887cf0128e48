/*
 * Runs /usr/contrib/bin/machinfo and drops leading ^D or [ lines with CleanCommandResult. It then
 * hands the cleaned result to the processor validator and returns the cleaned text.
 */
using Ralvorix.IScanning.Linux.Commands.Common;
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.Scanning.Linux.Commands.Common;

public class MachinfoCommandCommon(IProcessorCommandsValidator processorCommandsValidator) : IMachinfoCommandCommon
{
    public string GetUsrContribBinMachinfoData(IDataSource dataSource)
    {
        var usrContribBinMachinfoCommandResult = dataSource.RunCommand("/usr/contrib/bin/machinfo", false);
        usrContribBinMachinfoCommandResult.Output = CommandHelper.CleanCommandResult(usrContribBinMachinfoCommandResult.Output);
        // The validator sees the cleaned output, so its checks apply to the same text the caller
        // gets.
        processorCommandsValidator.ValidateUsrContribBinMachinfoCommand(usrContribBinMachinfoCommandResult);
        return usrContribBinMachinfoCommandResult.Output;
    }
}
