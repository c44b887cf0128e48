/*
 * Gathers everything one Linux scan yields for an asset: system details, hardware and software
 * lists, volumes, network interfaces, MAC addresses and errors, plus identity fields such as the
 * asset ID, agent version, IP address, name and uptime. Each property only reads or writes a
 * backing field. Every collection and each hardware object starts as a new empty instance, so a
 * fresh result can be filled with Add calls without null checks. ScanType and ScanResultType share
 * one field, ToString gives System.Model, and ToXml throws.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxAsset : IScanResult, IComputerScanResult
    {
        /// <summary>
        /// Empty on purpose: the defaults come from the field initializers below, which run before
        /// this body.
        /// </summary>
        public LinuxAsset()
        {
        }
        public int AssetId
        {
            get { return this.assetId; }
            set { this.assetId = value; }
        }

        public virtual Asset Asset
        {
            get { return this.asset; }
            set { this.asset = value; }
        }

        public DateTime LastChanged
        {
            get { return this.lastChanged; }
            set { this.lastChanged = value; }
        }

        /// <summary>
        /// System and Asset are virtual, so a derived type can override how either one is read or
        /// set.
        /// </summary>
        public virtual LinuxSystem System
        {
            get { return this.system; }
            set { this.system = value; }
        }

        /// <summary>
        /// GraphicsCards and PciCards share the element type LinuxPciCard, so the list a card sits
        /// in is the only thing that marks it as a graphics card.
        /// </summary>
        public List<LinuxPciCard> GraphicsCards
        {
            get { return this.graphicsCards; }
            set { this.graphicsCards = value; }
        }

        public List<LinuxPciCard> PciCards
        {
            get { return this.pciCards; }
            set { this.pciCards = value; }
        }

        public List<LinuxSoundCard> SoundCards
        {
            get { return this.soundCards; }
            set { this.soundCards = value; }
        }

        public List<LinuxNetworkDetection> NetworkDetection
        {
            get { return this.networkDetection; }
            set { this.networkDetection = value; }
        }

        public List<LinuxHardDisk> HardDisks
        {
            get { return this.hardDisks; }
            set { this.hardDisks = value; }
        }

        public List<LinuxOpticalDrive> OpticalDrives
        {
            get { return this.opticalDrives; }
            set { this.opticalDrives = value; }
        }

        public List<LinuxVolume> Volumes
        {
            get { return this.volumes; }
            set { this.volumes = value; }
        }

        public List<LinuxSoftware> Software
        {
            get { return this.software; }
            set { this.software = value; }
        }

        public LinuxBaseboard Baseboard
        {
            get { return this.baseboard; }
            set { this.baseboard = value; }
        }

        public LinuxBios Bios
        {
            get { return this.bios; }
            set { this.bios = value; }
        }

        public LinuxEnclosure Enclosure
        {
            get { return this.enclosure; }
            set { this.enclosure = value; }
        }

        /// <summary>
        /// Controller holds a single memory controller, while MemoryDevices and MemoryModules are
        /// lists, so one asset maps to one controller object.
        /// </summary>
        public LinuxMemoryController Controller
        {
            get { return this.controller; }
            set { this.controller = value; }
        }

        public List<LinuxMemoryDevice> MemoryDevices
        {
            get { return this.memoryDevices; }
            set { this.memoryDevices = value; }
        }

        public List<LinuxMemoryModule> MemoryModules
        {
            get { return this.memoryModules; }
            set { this.memoryModules = value; }
        }

        public List<LinuxProcessor> Processors
        {
            get { return this.processors; }
            set { this.processors = value; }
        }

        /// <summary>
        /// Plain-text errors, kept apart from the structured AssetErrors list; both start empty.
        /// </summary>
        public List<string> ScanningTargetErrors
        {
            get
            {
                return this.scanningTargetErrors;
            }
            set
            {
                this.scanningTargetErrors = value;
            }
        }

        public ScanResultType ScanResultType
        {
            get { return this.scanResultType; }
            set { this.scanResultType = value; }
        }

        /// <summary>
        /// Alias of ScanResultType: it reads and writes through that property, so setting either
        /// one changes what both return.
        /// </summary>
        public ScanResultType ScanType {
            get {
                return this.ScanResultType;
            }
            set {
                this.ScanResultType = value;
            }
        }

        public string LsAgentVersion
        {
            get { return this.lsAgentVersion; }
            set { this.lsAgentVersion = value; }
        }

        /// <summary>
        /// A LinkedList rather than a List, so addresses can be added at either end with AddFirst
        /// or AddLast.
        /// </summary>
        public LinkedList<string> MacAddresses
        {
            get
            {
                return this.macAddresses;
            }
            set
            {
                this.macAddresses = value;
            }
        }

        public List<AssetError> AssetErrors
        {
            get
            {
                return this.assetErrors;
            }
            set
            {
                this.assetErrors = value;
            }
        }

        public long Uptime
        {
            get { return this.uptime; }
            set { this.uptime = value; }
        }

        public string IpAddress
        {
            get { return this.ipAddress; }
            set { this.ipAddress = value; }
        }

        /// <summary>
        /// AssetName and IpAddress are free text; nothing here checks their form.
        /// </summary>
        public string AssetName
        {
            get { return this.assetName; }
            set { this.assetName = value; }
        }

        /// <summary>
        /// Always throws, as DeprecatedLinuxAsset does: there is no XML form of this result.
        /// </summary>
        public string ToXml()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns the Model of the current System. With the default LinuxSystem that is whatever
        /// Model holds, possibly null; if System has been set to null, this throws
        /// NullReferenceException.
        /// </summary>
        public override string ToString()
        {
            return this.System.Model;
        }
        /// <summary>
        /// Value fields start at their type defaults: 0, DateTime.MinValue, default(ScanResultType)
        /// and null strings.
        /// </summary>
        private int assetId;
        private Asset asset;
        private DateTime lastChanged;
        private ScanResultType scanResultType;
        private string lsAgentVersion;
        private long uptime;
        private string ipAddress;
        private string assetName;
        /// <summary>
        /// Reference members are created up front so callers can fill them straight away; a setter
        /// can still replace any of them with null, and nothing here prevents that.
        /// </summary>
        private LinuxSystem system = new LinuxSystem();
        private List<LinuxPciCard> graphicsCards = new List<LinuxPciCard>();
        private List<LinuxPciCard> pciCards = new List<LinuxPciCard>();
        private List<LinuxSoundCard> soundCards = new List<LinuxSoundCard>();
        private List<LinuxNetworkDetection> networkDetection = new List<LinuxNetworkDetection>();
        private List<LinuxHardDisk> hardDisks = new List<LinuxHardDisk>();
        private List<LinuxOpticalDrive> opticalDrives = new List<LinuxOpticalDrive>();
        private List<LinuxVolume> volumes = new List<LinuxVolume>();
        private List<LinuxSoftware> software = new List<LinuxSoftware>();
        private LinuxBaseboard baseboard = new LinuxBaseboard();
        private LinuxBios bios = new LinuxBios();
        private LinuxEnclosure enclosure = new LinuxEnclosure();
        private LinuxMemoryController controller = new LinuxMemoryController();
        private List<LinuxMemoryDevice> memoryDevices = new List<LinuxMemoryDevice>();
        private List<LinuxMemoryModule> memoryModules = new List<LinuxMemoryModule>();
        private List<LinuxProcessor> processors = new List<LinuxProcessor>();
        private List<string> scanningTargetErrors = new List<string>();
        private LinkedList<string> macAddresses = new LinkedList<string>();
        private List<AssetError> assetErrors = new List<AssetError>();
    }
}
