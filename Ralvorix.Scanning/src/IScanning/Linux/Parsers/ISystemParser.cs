/*
 * Defines the parser contract for the system section, where each method reads one fact from one
 * tool's output: OS release, model, serial, total memory, firmware or uptime. Several methods
 * cover the same fact from different tools. The hostnamectl and release-file parsers take a second
 * string, versionFromCatEtcVersion. Most results are strings, uptime is a long, and the dmidecode
 * and smbios forms fill a SmbiosCommandsSystemDto. ParseTotalMemoryFromHostRrd takes a response,
 * not command output.
 */
using Ralvorix.Service.Domain.Linux.Dto;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface ISystemParser
    {
        string TrimTrailingNewline(string commandResult);
        string ParseVersionFromCatEtcVersion(string commandResult);
        string ParseOsReleaseFromCatEtcRelease(string commandResult, string versionFromCatEtcVersion);
        string ParseOsReleaseFromHostnamectl(string commandResult, string versionFromCatEtcVersion);
        string ParseOsReleaseFromOslevelR(string commandResult);
        string ParseModelFromPrtconf(string commandResult);
        string ParseModelFromPrtdiagV(string commandResult);
        string ParseModelFromUsrContribBinMachInfo(string commandResult);
        string ParseSerialFromPrtconf(string commandResult);
        string ParseSerialFromUsrSbinEeprom(string commandResult);
        string ParseSerialFromUsrContribBinMachinfo(string commandResult);
        string ParseSerialFromLshal(string commandResult);
        string ParseTotalMemoryFromCatProcMeminfo(string commandResult);
        string ParseTotalMemoryFromSystctlHwPhysmem(string commandResult);
        string ParseTotalMemoryFromPrtconf(string commandResult);
        string ParseTotalMemoryFromXlInfo(string commandResult);
        string ParseTotalMemoryFromUsrContribBinMachinfo(string commandResult);
        string ParseFirmwareFromPrtconf(string commandResult);
        string ParseTotalMemoryFromHostRrd(string response);
        SmbiosCommandsSystemDto ParseAndUpdateSystemInfoFromDmidecode(string commandResult);
        SmbiosCommandsSystemDto ParseAndUpdateSystemInfoFromSmbios(string commandResult);
        long ParseUptimeFromCatProcUptime(string commandResult);
        long ParseUptimeFromUptime(string commandResult);
    }
}
