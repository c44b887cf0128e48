/*
 * Defines the parser contract for processors, with one method per tool output. lscpu,
 * /proc/cpuinfo, sysctl, prtconf (with a separate AIX form) and machinfo give physical processors.
 * dmidecode and smbios give processor records, split by a caller-supplied pattern. Two methods
 * return single values instead: an optional SMT thread count from lsattr and a model name from
 * psrinfo.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IProcessorParser
    {
        List<LinuxPhysicalProcessor> ParsePhysicalProcessorsFromLscpu(string commandResult);
        List<LinuxPhysicalProcessor> ParsePhysicalProcessorsFromCatProcCpuinfo(string commandResult);
        List<LinuxPhysicalProcessor> ParsePhysicalProcessorFromSystctlHwNcpuHwModel(string commandResult);
        List<LinuxPhysicalProcessor> ParsePhysicalProcessorFromPrtconf(string commandResult);
        List<LinuxPhysicalProcessor> ParseAixPhysicalProcessorFromPrtconf(string commandResult);
        int? ParseAixSmtThreadsFromLsattr(string commandResult);
        string ParsePhysicalProcessorModelNameFromPsrinfoPv(string commandResult);
        List<LinuxPhysicalProcessor> ParsePhysicalProcessorFromUsrContribBinMachinfo(string commandResult);
        List<LinuxProcessor> ParseProcessorsFromDmidecode(string commandResult, string splitPattern);
        List<LinuxProcessor> ParseProcessorsFromSmbios(string commandResult, string splitPattern);
    }
}
