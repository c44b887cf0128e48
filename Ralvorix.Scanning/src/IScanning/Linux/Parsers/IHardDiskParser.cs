/*
 * Defines the parser contract for disks. Whole df-style output becomes LinuxHardDisk entries.
 * Separate helpers rejoin split lines and convert df lines, with a flag saying whether a type
 * column is present. lsblk output becomes physical disks.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface IHardDiskParser
    {
        List<LinuxHardDisk> ParseHardDisks(string commandResult);
        List<string> MergeSplitLines(List<string> lines);
        List<LinuxHardDisk> ConvertDfOutputToDisks(List<string> lines, bool outputContainsTypeColumn);
        List<LinuxPhysicalHardDisk> ParsePhysicalHardDisksFromLsblk(string commandResult);
    }
}
