/*
 * Defines the parser contract with one method per package source: dpkg (two forms), rpm, pkg_info
 * on BSD and Solaris, equery, lslpp, swlist, pacman, flatpak and snap. Each method turns that
 * tool's raw output into LinuxSoftware entries, so a caller picks the method that matches the
 * command it ran.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;

namespace Ralvorix.IScanning.Linux.Parsers
{
    public interface ISoftwareParser
    {
        List<LinuxSoftware> ParseSoftwareFromDpkgQuery(string commandResult);
        List<LinuxSoftware> ParseDpkgSoftware(string commandResult);
        List<LinuxSoftware> ParseRpmSoftware(string commandResult);
        List<LinuxSoftware> ParseSoftwareFromPkgInfoForBsd(string commandResult);
        List<LinuxSoftware> ParseEquerySoftware(string commandResult);
        List<LinuxSoftware> ParseSoftwareFromPkgInfoForSolaris(string commandResult);
        List<LinuxSoftware> ParseLslppSoftware(string commandResult);
        List<LinuxSoftware> ParseSwlistSoftware(string commandResult);
        List<LinuxSoftware> ParsePacmanSoftware(string commandResult);
        List<LinuxSoftware> ParseFlatpakSoftware(string commandResult);
        List<LinuxSoftware> ParseSnapSoftware(string commandResult);
    }
}
