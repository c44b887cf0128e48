/*
 * Declares the system-level readers: uname fields, OS release sources, and HAL, prtconf, prtdiag,
 * eeprom and machinfo lookups for model, serial, memory and firmware. It also declares SMBIOS
 * summaries, hostname, uptime and sudo checks. Most return strings. Some calls need earlier
 * results: the /etc/version string feeds two release readers, and the HAL system UDI feeds the HAL
 * manufacturer, model and serial getters.
 */
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Commands
{
    public interface ISystemCommands
    {
        /// <summary>
        /// The eight uname getters each return one field as a string and take only the data source.
        /// </summary>
        string GetNetworkNodeHostnameWithUnameN(IDataSource dataSource);
        string GetKernelNameWithUnameS(IDataSource dataSource);
        string GetKernelReleaseWithUnameR(IDataSource dataSource);
        string GetKernelVersionWithUnameV(IDataSource dataSource);
        string GetMachineHardwareNameWithUnameM(IDataSource dataSource);
        string GetProcessorTypeWithUnameP(IDataSource dataSource);
        string GetHardwarePlatformWithUnameI(IDataSource dataSource);
        string GetOperatingSystemWithUnameO(IDataSource dataSource);
        string GetVersionWithCatEtcVersion(IDataSource dataSource);
        /// <summary>
        /// Needs the string returned by GetVersionWithCatEtcVersion, so that call comes first.
        /// GetOsReleaseWithHostnamectl takes the same input.
        /// </summary>
        string GetOsReleaseWithCatEtcRelease(IDataSource dataSource, string versionFromCatEtcVersion);
        string GetOsReleaseWithCatEtcRedhatRelease(IDataSource dataSource);
        string GetOsReleaseWithHostnamectl(IDataSource dataSource, string versionFromCatEtcVersion);
        string GetOsReleaseWithOslevelR(IDataSource dataSource);
        bool IsHalAvailable(IDataSource dataSource);
        /// <summary>
        /// Its result is the systemUdi argument that the HAL manufacturer, model and serial getters
        /// below require.
        /// </summary>
        string GetSystemUdiFromHal(IDataSource dataSource);
        string GetPcManufacturerWithHal(IDataSource dataSource, string systemUdi);
        string GetModelWithHal(IDataSource dataSource, string systemUdi);
        string GetModelWithPrtconf(IDataSource dataSource);
        string GetModelWithUsrSbinPrtconf(IDataSource dataSource);
        string GetModelWithPrtdiagV(IDataSource dataSource);
        string GetModelWithUsrSbinPrtdiagV(IDataSource dataSource);
        string GetModelWithUsrContribBinMachinfo(IDataSource dataSource);
        string GetSerialWithHal(IDataSource dataSource, string systemUdi);
        string GetSerialWithPrtconf(IDataSource dataSource);
        string GetSerialWithUsrSbinPrtconf(IDataSource dataSource);
        string GetSerialWithUsrSbinEeprom(IDataSource dataSource);
        string GetSerialWithUsrContribBinMachinfo(IDataSource dataSource);
        string GetSerialWithLshal(IDataSource dataSource);
        /// <summary>
        /// Unlike the other serial getters, it also needs a dmidecode command path, which a caller
        /// must obtain first.
        /// </summary>
        string GetSerialWithDmidecodeSysSerialNumber(IDataSource dataSource, string dmidecodeCommandPath);
        string GetTotalMemoryWithCatProcMeminfo(IDataSource dataSource);
        string GetTotalMemoryWithSystctlHwPhysmem(IDataSource dataSource);
        string GetTotalMemoryWithPrtconf(IDataSource dataSource);
        string GetTotalMemoryWithUsrSbinPrtconf(IDataSource dataSource);
        string GetTotalMemoryWithXlInfo(IDataSource dataSource);
        string GetTotalMemoryWithUsrContribBinMachinfo(IDataSource dataSource);
        string GetFirmwareWithPrtconf(IDataSource dataSource);
        string GetFirmwareWithUsrSbinPrtconf(IDataSource dataSource);
        /// <summary>
        /// The SMBIOS and dmidecode summaries take a full SmbiosCommandsInfo and return one
        /// SmbiosCommandsSystemDto instead of a string.
        /// </summary>
        SmbiosCommandsSystemDto GetSystemInfoWithSmbios(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
        SmbiosCommandsSystemDto GetSystemInfoWithDmidecode(IDataSource dataSource, SmbiosCommandsInfo smbiosCommandsInfo);
        string GetHostnameWithHostname(IDataSource dataSource);
        /// <summary>
        /// Both uptime readers return long rather than string. The signature alone does not fix the
        /// unit.
        /// </summary>
        long GetUptimeWithCatProcUptime(IDataSource dataSource);
        long GetUptimeWithUptime(IDataSource dataSource);
        /// <summary>
        /// IsSudoAvailable and IsSudoUsable are two separate checks, each returning a bool for the
        /// data source.
        /// </summary>
        bool IsSudoAvailable(IDataSource dataSource);
        bool IsSudoUsable(IDataSource dataSource);
    }
}
