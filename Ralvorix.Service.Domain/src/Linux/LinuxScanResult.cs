/*
 * Gathers everything one Linux scan collects for a computer, extending ComputerScanResult. Each
 * repeatable category (cards, disks, volumes, software, memory, processors, users, groups, logons,
 * section and last-scan info) is a list, and single parts (system, BIOS, baseboard, enclosure,
 * memory controller) are objects. All of them are created empty at construction, so code filling
 * the result can add to them straight away without null checks. Properties expose the backing
 * fields directly, so changes made through a getter alter this result, while a setter replaces the
 * whole instance. Two flags and two strings record extra scan facts and start as false and null.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.Recognition;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxScanResult : ComputerScanResult
    {
        /// <summary>
        /// Single parts start as empty objects, so a section that finds nothing still leaves an
        /// object with unset fields rather than null.
        /// </summary>
        private LinuxSystem _System = new LinuxSystem();
        /// <summary>
        /// Every list starts empty, so a category with no findings shows as zero entries.
        /// </summary>
        private List<LinuxGraphicsCard> _GraphicsCards = new List<LinuxGraphicsCard>();
        private List<LinuxPciCard> _PciCards = new List<LinuxPciCard>();
        private List<LinuxSoundCard> _SoundCards = new List<LinuxSoundCard>();
        private List<LinuxNetworkDetection> _NetworkDetections = new List<LinuxNetworkDetection>();
        private List<LinuxHardDisk> _HardDisks = new List<LinuxHardDisk>();
        private List<LinuxPhysicalHardDisk> _PhysicalHardDisks = new List<LinuxPhysicalHardDisk>();
        private List<LinuxOpticalDrive> _OpticalDrives = new List<LinuxOpticalDrive>();
        private List<LinuxVolume> _Volumes = new List<LinuxVolume>();
        private List<LinuxVolumeGroup> _VolumeGroups = new List<LinuxVolumeGroup>();
        private List<LinuxSoftware> _Software = new List<LinuxSoftware>();
        private LinuxBios _Bios = new LinuxBios();
        private LinuxBaseboard _Baseboard = new LinuxBaseboard();
        private LinuxEnclosure _Enclosure = new LinuxEnclosure();
        private LinuxMemoryController _MemoryController = new LinuxMemoryController();
        private List<LinuxMemoryDevice> _MemoryDevices = new List<LinuxMemoryDevice>();
        private List<LinuxMemoryModule> _MemoryModules = new List<LinuxMemoryModule>();
        private List<LinuxPhysicalProcessor> _PhysicalProcessors = new List<LinuxPhysicalProcessor>();
        private List<LinuxProcessor> _Processors = new List<LinuxProcessor>();
        private List<LinuxFileInfo> _FileInfos = new List<LinuxFileInfo>();
        private List<LinuxUser> _Users = new List<LinuxUser>();
        private List<LinuxGroup> _Groups = new List<LinuxGroup>();
        private List<LinuxUserLogon> _UserLogons = new List<LinuxUserLogon>();
        private List<LinuxSectionInfo> _SectionInfos = new List<LinuxSectionInfo>();
        private List<LinuxLastScanInfo> _LastScanInfos = new List<LinuxLastScanInfo>();
        /// <summary>
        /// Both flags start false and stay so unless a caller sets them.
        /// </summary>
        private bool _DmidecodeNotInstalled = false;
        private bool _DefaultGatewayScanned = false;
        /// <summary>
        /// SshServer and DnsName start null, so readers must allow for null.
        /// </summary>
        private string _SshServer = null;
        private string _DnsName = null;

        public LinuxScanResult()
        {
        }

        /// <summary>
        /// The getter returns the same LinuxSystem instance each time, so setting its fields
        /// through System changes this result.
        /// </summary>
        public LinuxSystem System
        {
            get
            {
                return _System;
            }
            set
            {
                _System = value;
            }
        }

        /// <summary>
        /// Setting any list property replaces the list. Code still holding the earlier list keeps
        /// that list, which this result no longer references.
        /// </summary>
        public List<LinuxGraphicsCard> GraphicsCards
        {
            get
            {
                return _GraphicsCards;
            }
            set
            {
                _GraphicsCards = value;
            }
        }

        /// <summary>
        /// PCI cards and sound cards are held in separate lists even though both types implement
        /// ILinuxPciCard.
        /// </summary>
        public List<LinuxPciCard> PciCards
        {
            get
            {
                return _PciCards;
            }
            set
            {
                _PciCards = value;
            }
        }

        public List<LinuxSoundCard> SoundCards
        {
            get
            {
                return _SoundCards;
            }
            set
            {
                _SoundCards = value;
            }
        }

        public List<LinuxNetworkDetection> NetworkDetections
        {
            get
            {
                return _NetworkDetections;
            }
            set
            {
                _NetworkDetections = value;
            }
        }

        /// <summary>
        /// HardDisks and PhysicalHardDisks are separate lists of different types. The physical
        /// entries carry model, serial, size and hotplug data.
        /// </summary>
        public List<LinuxHardDisk> HardDisks
        {
            get
            {
                return _HardDisks;
            }
            set
            {
                _HardDisks = value;
            }
        }
        public List<LinuxPhysicalHardDisk> PhysicalHardDisks
        {
            get
            {
                return _PhysicalHardDisks;
            }
            set
            {
                _PhysicalHardDisks = value;
            }
        }

        public List<LinuxOpticalDrive> OpticalDrives
        {
            get
            {
                return _OpticalDrives;
            }
            set
            {
                _OpticalDrives = value;
            }
        }

        /// <summary>
        /// Volumes holds LinuxVolume entries with text sizes. LVM data lives under VolumeGroups
        /// instead.
        /// </summary>
        public List<LinuxVolume> Volumes
        {
            get
            {
                return _Volumes;
            }
            set
            {
                _Volumes = value;
            }
        }
        /// <summary>
        /// Each LinuxVolumeGroup carries its own logical and physical volume lists, so physical
        /// volumes reach the result only through their group, not through a list of their own.
        /// </summary>
        public List<LinuxVolumeGroup> VolumeGroups
        {
            get
            {
                return _VolumeGroups;
            }
            set
            {
                _VolumeGroups = value;
            }
        }

        /// <summary>
        /// Software entries can be deduplicated with LinuxSoftwareComparer, which matches on
        /// SoftwareUni and a case-insensitive version.
        /// </summary>
        public List<LinuxSoftware> Software
        {
            get
            {
                return _Software;
            }
            set
            {
                _Software = value;
            }
        }

        /// <summary>
        /// Like System, the BIOS, baseboard, enclosure and memory controller objects are never null
        /// after construction unless a setter assigns null.
        /// </summary>
        public LinuxBios Bios
        {
            get
            {
                return _Bios;
            }
            set
            {
                _Bios = value;
            }
        }

        public LinuxBaseboard Baseboard
        {
            get
            {
                return _Baseboard;
            }
            set
            {
                _Baseboard = value;
            }
        }

        public LinuxEnclosure Enclosure
        {
            get
            {
                return _Enclosure;
            }
            set
            {
                _Enclosure = value;
            }
        }

        public LinuxMemoryController MemoryController
        {
            get
            {
                return _MemoryController;
            }
            set
            {
                _MemoryController = value;
            }
        }

        public List<LinuxMemoryDevice> MemoryDevices
        {
            get
            {
                return _MemoryDevices;
            }
            set
            {
                _MemoryDevices = value;
            }
        }

        public List<LinuxMemoryModule> MemoryModules
        {
            get
            {
                return _MemoryModules;
            }
            set
            {
                _MemoryModules = value;
            }
        }

        /// <summary>
        /// PhysicalProcessors and Processors are two separate lists of different types.
        /// PhysicalProcessors keeps counts as nullable integers, and Processors keeps text values.
        /// </summary>
        public List<LinuxPhysicalProcessor> PhysicalProcessors
        {
            get
            {
                return _PhysicalProcessors;
            }
            set
            {
                _PhysicalProcessors = value;
            }
        }

        public List<LinuxProcessor> Processors
        {
            get
            {
                return _Processors;
            }
            set
            {
                _Processors = value;
            }
        }

        public List<LinuxFileInfo> FileInfos
        {
            get
            {
                return _FileInfos;
            }
            set
            {
                _FileInfos = value;
            }
        }

        /// <summary>
        /// Users, Groups and UserLogons are independent lists here. Any links between them are held
        /// on the LinuxUser and LinuxUserLogon objects themselves.
        /// </summary>
        public List<LinuxUser> Users
        {
            get
            {
                return _Users;
            }
            set
            {
                _Users = value;
            }
        }

        public List<LinuxGroup> Groups
        {
            get
            {
                return _Groups;
            }
            set
            {
                _Groups = value;
            }
        }

        public List<LinuxUserLogon> UserLogons
        {
            get
            {
                return _UserLogons;
            }
            set
            {
                _UserLogons = value;
            }
        }

        /// <summary>
        /// SectionInfos holds one LinuxSectionInfo per scanned section, each with its scanned flag
        /// and scan time.
        /// </summary>
        public List<LinuxSectionInfo> SectionInfos
        {
            get
            {
                return _SectionInfos;
            }
            set
            {
                _SectionInfos = value;
            }
        }

        public List<LinuxLastScanInfo> LastScanInfos
        {
            get
            {
                return _LastScanInfos;
            }
            set
            {
                _LastScanInfos = value;
            }
        }

        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool DmidecodeNotInstalled
        {
            get
            {
                return _DmidecodeNotInstalled;
            }
            set
            {
                _DmidecodeNotInstalled = value;
            }
        }

        public bool DefaultGatewayScanned
        {
            get
            {
                return _DefaultGatewayScanned;
            }
            set
            {
                _DefaultGatewayScanned = value;
            }
        }

        /// <summary>
        /// Defaults to null.
        /// </summary>
        public string SshServer
        {
            get
            {
                return _SshServer;
            }
            set
            {
                _SshServer = value;
            }
        }

        public string DnsName
        {
            get
            {
                return _DnsName;
            }
            set
            {
                _DnsName = value;
            }
        }
    }
}
