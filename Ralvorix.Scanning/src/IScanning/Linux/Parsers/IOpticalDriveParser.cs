/*
 * Defines the parser contract for optical drives, read from hal, hwinfo, lshw and udevadm output.
 * The udevadm form also takes findmnt output as a second input. The hal form yields only drive
 * names. TrimTrailingNewline is a plain string helper.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IOpticalDriveParser
    {
        List<string> ParseOpticalDriveNamesFromHallFindByProperty(string commandResult);
        string TrimTrailingNewline(string commandResult);
        List<LinuxOpticalDrive> ParseOpticalDrivesFromHwinfo(string commandResult);
        List<LinuxOpticalDrive> ParseOpticalDrivesFromLshw(string commandResult);
        List<LinuxOpticalDrive> ParseOpticalDrivesFromUdevadm(string udevadmResult, string findmntResult);
    }
}
