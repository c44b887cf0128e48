/*
 * Defines the parser contract for volumes. The lvs, pvs and vgs reports become logical volumes,
 * physical volumes and volume groups. hal helpers return volume names and a size string, and a
 * helper trims a trailing newline.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IVolumeParser
    {
        List<LinuxLogicalVolume> ParseLogicalVolumesFromLvs(string commandResult);
        List<LinuxPhysicalVolume> ParsePhysicalVolumesFromPvs(string commandResult);
        List<LinuxVolumeGroup> ParseVolumeGroupsFromVgs(string commandResult);
        List<string> ParseVolumeNamesFromHallFindByProperty(string commandResult);
        string TrimTrailingNewline(string commandResult);
        string ParseSizeFromHalGetProperty(string commandResult);
    }
}
