/*
 * Declares the system entry point and its parts. GetSystemInfoFromSmbiosCommands produces a
 * SmbiosCommandsSystemDto and GetSystemUdiFromHal a UDI string, and both feed the manufacturer,
 * model and serial getters, so they come first. GetSerial also takes SmbiosCommandsInfo.
 * GetTotalMemory takes the ILinux device, and CanUseSudo returns a bool.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Utilities.DataSource;

namespace Ralvorix.IScanning.Linux.Orchestrators
{
    public interface ISystemOrchestrator
    {
        LinuxSystem GetSystemInfo(IDataSource dataSource, ILinux device, SmbiosCommandsInfo smbiosCommandsInfo, List<LinuxSectionInfo> sectionInfos);
        string GetHostname(IDataSource dataSource);
        long GetUptime(IDataSource dataSource);
        bool CanUseSudo(IDataSource dataSource);
        string GetOsRelease(IDataSource dataSource);
        SmbiosCommandsSystemDto GetSystemInfoFromSmbiosCommands(IDataSource dataSource, bool isSolaris, SmbiosCommandsInfo smbiosCommandsInfo);
        string GetSystemUdiFromHal(IDataSource dataSource);
        string GetPcManufacturer(IDataSource dataSource, SmbiosCommandsSystemDto systemInfoFromSmbiosCommands, string systemUdiFromHal);
        string GetModel(IDataSource dataSource, SmbiosCommandsSystemDto systemInfoFromSmbiosCommands, string systemUdiFromHal);
        string GetSerial(IDataSource dataSource, SmbiosCommandsSystemDto systemInfoFromSmbiosCommands, string systemUdiFromHal, SmbiosCommandsInfo smbiosCommandsInfo);
        string GetTotalMemory(IDataSource dataSource, ILinux device);
        string GetFirmware(IDataSource dataSource);
    }
}
