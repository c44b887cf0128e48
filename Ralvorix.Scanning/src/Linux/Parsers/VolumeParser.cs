/*
 * Converts logical volume, physical volume and volume group report JSON into domain objects, and
 * reads device names and sizes from HAL command output. Each report Parse method logs, cleans the
 * raw output into JSON and deserializes it with Newtonsoft into a DTO. It then flattens every
 * report's entries through a per-item converter, and a null DTO yields an empty list. HAL name
 * parsing is delegated to the injected IHalCommandParsersCommon. Size text is converted from bytes
 * to megabytes and written with the invariant culture.
 */
using System;
using System.Collections.Generic;
using Ralvorix.IScanning.Linux.Parsers;
using Ralvorix.IScanning.Linux.Parsers.Common;
using Ralvorix.Scanning.Linux.Parsers.Common;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Logging;
using LogicalVolumeDto = Ralvorix.Service.Domain.Linux.Dto.LogicalVolumeDto;
using PhysicalVolumeDto = Ralvorix.Service.Domain.Linux.Dto.PhysicalVolumeDto;
using VolumeGroupDto = Ralvorix.Service.Domain.Linux.Dto.VolumeGroupDto;
using System.Globalization;
using Ralvorix.Service.Utilities.Exceptions;
using Newtonsoft.Json;

namespace Ralvorix.Scanning.Linux.Parsers
{
    public class VolumeParser : IVolumeParser
    {

        private readonly IHalCommandParsersCommon _halCommonParsersCommon;

        public VolumeParser(IHalCommandParsersCommon halCommonParsersCommon)
        {
            // A null dependency fails here with ArgumentNullException rather than at the first HAL
            // name parse.
            _halCommonParsersCommon = halCommonParsersCommon ?? throw new ArgumentNullException(nameof(halCommonParsersCommon));
        }
        
        public List<LinuxLogicalVolume> ParseLogicalVolumesFromLvs(string commandResult)
        {
            Logger.LogSection(LogSection.LINUXPARSING, LogLevel.DEBUG,"Parser.LoadLogicalVolumes");
            
            commandResult = commandResult.CleanupCommandResultToProperJSON();
            var logicalVolumeDto = JsonConvert.DeserializeObject<LogicalVolumeDto>(commandResult);
            // JsonConvert returns null for empty or 'null' JSON, which becomes an empty list;
            // malformed JSON throws a Newtonsoft exception to the caller.
            return logicalVolumeDto == null ? new List<LinuxLogicalVolume>() : ConvertDataToLogicalVolumes(logicalVolumeDto);
        }
        
        private List<LinuxLogicalVolume> ConvertDataToLogicalVolumes(LogicalVolumeDto lvReport)
        {
            var logicalVolumes = new List<LinuxLogicalVolume>();
            // Entries from all reports are concatenated in report order. Reports and each report's
            // LogicalVolumes must be non-null, since they are enumerated without checks.
            foreach (var report in lvReport.Reports)
            {
                foreach (var logicalVolume in report.LogicalVolumes)
                {
                    var logicalVol = ConvertDataToLogicalVolumes(logicalVolume);
                    logicalVolumes.Add(logicalVol);
                }
            }
            return logicalVolumes;
        }
        
        private LinuxLogicalVolume ConvertDataToLogicalVolumes(Service.Domain.Linux.Dto.LogicalVolume logicalVolume)
        {
            var linuxLogicalVolume = new LinuxLogicalVolume
            {
                Name = logicalVolume.Name,
                Uuid = logicalVolume.Uuid,
                Size = long.TryParse(logicalVolume.Size, out var size) ? size : (long?)0,
                BlockDevice = logicalVolume.KernelMajor + @":" + logicalVolume.KernelMinor,
                DeviceMapperPath = logicalVolume.DeviceMapperPath,
                CreationTime = DateTimeOffset.TryParse(logicalVolume.CreationTime, out var parsedTime) ? parsedTime.DateTime : (DateTime?)null,
                VolumeGroupName = logicalVolume.VolumeGroupName,
            };
            return linuxLogicalVolume;
        }
        
        public List<LinuxPhysicalVolume> ParsePhysicalVolumesFromPvs(string commandResult)
        {
            Logger.LogSection(LogSection.LINUXPARSING, LogLevel.DEBUG,"Parser.LoadPhysicalVolumes");
            
            commandResult = commandResult.CleanupCommandResultToProperJSON();
            var physicalVolumeDto = JsonConvert.DeserializeObject<PhysicalVolumeDto>(commandResult);
            return physicalVolumeDto == null ? new List<LinuxPhysicalVolume>() : ConvertDataToPhysicalVolumes(physicalVolumeDto);
        }
        
        private static List<LinuxPhysicalVolume> ConvertDataToPhysicalVolumes(PhysicalVolumeDto pvReport)
        {
            var physicalVolumes = new List<LinuxPhysicalVolume>();
            foreach (var report in pvReport.Reports)
            {
                foreach (var physicalVolume in report.PhysicalVolumes)
                {
                    var physicalVol = ConvertDataToPhysicalVolume(physicalVolume);
                    physicalVolumes.Add(physicalVol);
                }
            }
            return physicalVolumes;
        }
        
        private static LinuxPhysicalVolume ConvertDataToPhysicalVolume(Service.Domain.Linux.Dto.PhysicalVolume physicalVolume)
        {
            return new LinuxPhysicalVolume
            {
                Name = physicalVolume.Name,
                Uuid = physicalVolume.Uuid,
                Size = long.TryParse(physicalVolume.Size, out var size) ? size : (long?) 0,
                Free = long.TryParse(physicalVolume.Free, out var free) ? free : (long?) 0,
                Used = long.TryParse(physicalVolume.Used, out var used) ? used : (long?) 0,
                InUse = physicalVolume.InUse,
                VolumeGroupName = physicalVolume.VolumeGroupName
            };
        }
        
        public List<LinuxVolumeGroup> ParseVolumeGroupsFromVgs(string commandResult)
        {
            Logger.LogSection(LogSection.LINUXPARSING, LogLevel.DEBUG,"Parser.LoadVolumeGroups");
            
            commandResult = commandResult.CleanupCommandResultToProperJSON();
            var volumeGroupDto = JsonConvert.DeserializeObject<VolumeGroupDto>(commandResult);
            return volumeGroupDto == null ? new List<LinuxVolumeGroup>() : ConvertDataToVolumeGroups(volumeGroupDto);
        }
        
        private static List<LinuxVolumeGroup> ConvertDataToVolumeGroups(VolumeGroupDto vgReport)
        {
            var volumeGroups = new List<LinuxVolumeGroup>();
            foreach (var report in vgReport.Reports)
            {
                foreach (var volGroup in report.VolumeGroups)
                {
                    var volumeGroup = ConvertDataToVolumeGroups(volGroup);
                    volumeGroups.Add(volumeGroup);
                }
            }
            return volumeGroups;
        }
        
        private static LinuxVolumeGroup ConvertDataToVolumeGroups(Service.Domain.Linux.Dto.VolumeGroup volGroup)
        {
            return new LinuxVolumeGroup
            {
                Name = volGroup.Name,
                Uuid = volGroup.Uuid,
                Size = long.TryParse(volGroup.Size, out var size) ? size : (long?) 0,
                Free = long.TryParse(volGroup.Free, out var free) ? free : (long?) 0,
                Access = volGroup.Access,
                Status = volGroup.Status,
                Format = volGroup.Format,
            };
        }
        
        public List<string> ParseVolumeNamesFromHallFindByProperty(string commandResult)
        {
            Logger.LogSection(LogSection.LINUXPARSING, LogLevel.DEBUG,"Parser.ParseVolumeNamesFromHallFindByProperty");
            
            // The shared parser does all the work; this method only adds the debug log entry.
            return _halCommonParsersCommon.ParseDataFromHallFindByProperty(commandResult);
        }
        
        public string TrimTrailingNewline(string commandResult)
        {
            return commandResult.TrimTrailingNewline();
        }
        
        public string ParseSizeFromHalGetProperty(string commandResult)
        {
            // The trailing newline is removed first so the number can be converted; the result is
            // null when conversion fails.
            return ConvertBytesToMegabytes(TrimTrailingNewline(commandResult));
        }
        
        private static string ConvertBytesToMegabytes(string bytes)
        {
            try
            {
                // Convert.ToDecimal reads the text with the current culture, while the result is
                // written with the invariant culture.
                var size = Service.Utilities.Converters.ByteConversion.ConvertByteToSize(Convert.ToDecimal(bytes), Service.Utilities.Converters.ByteConversion.SizeUnits.MB);

                return size.ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception e)
            {
                // Any failure, including non-numeric or overflowing text, is logged at error level
                // with the innermost exception message and turned into a null return, so callers
                // must handle null.
                Logger.LogSection(LogSection.LINUXPARSING, LogLevel.ERROR,"[Linux scan] - Failed to parse SIZE value: " + e.GetInnermostExceptionMessage(string.Empty) + @" ");
                return null;
            }
        }
    }
}
