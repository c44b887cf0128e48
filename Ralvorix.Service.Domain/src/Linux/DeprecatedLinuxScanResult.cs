/*
 * Extends ComputerScanResult with public fields for Linux hardware and software findings and
 * SMBIOS data. System and the lists start as empty instances, so callers can append without null
 * checks.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain.Linux
{
    public class DeprecatedLinuxScanResult : ComputerScanResult
    {
        /// <summary>
        /// DmidecodeNotInstalled defaults to false and SmBiosInfo to null; neither has an
        /// initializer.
        /// </summary>
        public bool DmidecodeNotInstalled;
        public LinuxSMBiosInfo SmBiosInfo;

        public LinuxSystem System = new LinuxSystem();
        public List<LinuxPciCard> GraphicsCards = new List<LinuxPciCard>();
        public List<LinuxPciCard> PciCards = new List<LinuxPciCard>();

        public List<LinuxSoundCard> SoundCards = new List<LinuxSoundCard>();
        public List<LinuxNetworkDetection> NetworkDetection = new List<LinuxNetworkDetection>();

        public List<LinuxHardDisk> HardDisks = new List<LinuxHardDisk>();
        public List<LinuxOpticalDrive> OpticalDrives = new List<LinuxOpticalDrive>();
        public List<LinuxVolume> Volumes = new List<LinuxVolume>();
        public List<LinuxSoftware> Software = new List<LinuxSoftware>();

        public DeprecatedLinuxScanResult()
        {
        }
    }
}
