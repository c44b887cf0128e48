/*
 * Holds one Linux computer's scan findings as mutable properties behind the IScanResult and
 * IComputerScanResult interfaces. Every property is a plain get/set over a private field, with no
 * validation or copying. The collection fields start as empty lists, so a new instance can be
 * filled with Add calls at once. Asset, SmBiosInfo and the string fields start as null until set.
 * ScanType and ScanResultType read and write the same value, and ToString reports the model held
 * in System.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Linux.Dto;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain.Linux
{
    public class DeprecatedLinuxAsset : IScanResult, IComputerScanResult
    {
        private int assetId;
        private Asset asset;
        private System.DateTime lastChanged;
        /// <summary>
        /// Starts as a new LinuxSystem, so ToString can read System.Model on a fresh instance;
        /// assigning null to System makes ToString throw.
        /// </summary>
        private LinuxSystem system = new LinuxSystem();
        /// <summary>
        /// Each list starts empty rather than null, but a setter can replace it with null, so
        /// readers cannot rely on the default once outside code has assigned it.
        /// </summary>
        private System.Collections.Generic.List<LinuxPciCard> graphicsCards = new System.Collections.Generic.List<LinuxPciCard>();
        private System.Collections.Generic.List<LinuxPciCard> pciCards = new System.Collections.Generic.List<LinuxPciCard>();
        private System.Collections.Generic.List<LinuxSoundCard> soundCards = new System.Collections.Generic.List<LinuxSoundCard>();
        private System.Collections.Generic.List<LinuxNetworkDetection> networkDetection = new System.Collections.Generic.List<LinuxNetworkDetection>();
        private System.Collections.Generic.List<LinuxHardDisk> hardDisks = new System.Collections.Generic.List<LinuxHardDisk>();
        private System.Collections.Generic.List<LinuxOpticalDrive> opticalDrives = new System.Collections.Generic.List<LinuxOpticalDrive>();
        private System.Collections.Generic.List<LinuxVolume> volumes = new System.Collections.Generic.List<LinuxVolume>();
        private System.Collections.Generic.List<LinuxSoftware> software = new System.Collections.Generic.List<LinuxSoftware>();
        private bool dmidecodeNotInstalled;
        /// <summary>
        /// Unlike the lists and System, this field has no initializer and stays null until a caller
        /// assigns SMBIOS data.
        /// </summary>
        private LinuxSMBiosInfo smBiosInfo;
        private System.Collections.Generic.List<string> scanningTargetErrors = new System.Collections.Generic.List<string>();
        private ScanResultType scanResultType;
        private string lsAgentVersion;
        /// <summary>
        /// A LinkedList rather than a List, so entries are kept in insertion order and have no
        /// index access.
        /// </summary>
        private System.Collections.Generic.LinkedList<string> macAddresses = new System.Collections.Generic.LinkedList<string>();
        private System.Collections.Generic.List<AssetError> assetErrors = new System.Collections.Generic.List<AssetError>();
        private long uptime;
        private string ipAddress;
        private string assetName;

        public DeprecatedLinuxAsset()
        {
        }

        public int AssetId
        {
            get { return assetId; }
            set { assetId = value; }
        }

        public virtual Asset Asset
        {
            get { return asset; }
            set { asset = value; }
        }

        public System.DateTime LastChanged
        {
            get { return lastChanged; }
            set { lastChanged = value; }
        }

        public virtual LinuxSystem System
        {
            get { return system; }
            set { system = value; }
        }

        public System.Collections.Generic.List<LinuxPciCard> GraphicsCards
        {
            get { return graphicsCards; }
            set { graphicsCards = value; }
        }

        public System.Collections.Generic.List<LinuxPciCard> PciCards
        {
            get { return pciCards; }
            set { pciCards = value; }
        }

        public System.Collections.Generic.List<LinuxSoundCard> SoundCards
        {
            get { return soundCards; }
            set { soundCards = value; }
        }

        public System.Collections.Generic.List<LinuxNetworkDetection> NetworkDetection
        {
            get { return networkDetection; }
            set { networkDetection = value; }
        }

        public System.Collections.Generic.List<LinuxHardDisk> HardDisks
        {
            get { return hardDisks; }
            set { hardDisks = value; }
        }

        public System.Collections.Generic.List<LinuxOpticalDrive> OpticalDrives
        {
            get { return opticalDrives; }
            set { opticalDrives = value; }
        }

        public System.Collections.Generic.List<LinuxVolume> Volumes
        {
            get { return volumes; }
            set { volumes = value; }
        }

        public System.Collections.Generic.List<LinuxSoftware> Software
        {
            get { return software; }
            set { software = value; }
        }

        public bool DmidecodeNotInstalled
        {
            get { return dmidecodeNotInstalled; }
            set { dmidecodeNotInstalled = value; }
        }

        public virtual LinuxSMBiosInfo SmBiosInfo
        {
            get { return smBiosInfo; }
            set { smBiosInfo = value; }
        }

        public System.Collections.Generic.List<string> ScanningTargetErrors
        {
            get { return scanningTargetErrors; }
            set { scanningTargetErrors = value; }
        }

        public ScanResultType ScanResultType
        {
            get { return scanResultType; }
            set { scanResultType = value; }
        }

        /// <summary>
        /// A second name for ScanResultType that goes through that property, so both always hold
        /// the same value.
        /// </summary>
        public ScanResultType ScanType
        {
            get { return ScanResultType; }
            set { ScanResultType = value; }
        }

        public string LsAgentVersion
        {
            get { return lsAgentVersion; }
            set { lsAgentVersion = value; }
        }

        public System.Collections.Generic.LinkedList<string> MacAddresses
        {
            get { return macAddresses; }
            set { macAddresses = value; }
        }

        public System.Collections.Generic.List<AssetError> AssetErrors
        {
            get { return assetErrors; }
            set { assetErrors = value; }
        }

        public long Uptime
        {
            get { return uptime; }
            set { uptime = value; }
        }

        public string IpAddress
        {
            get { return ipAddress; }
            set { ipAddress = value; }
        }

        public string AssetName
        {
            get { return assetName; }
            set { assetName = value; }
        }

        /// <summary>
        /// Serialization to XML is not offered by this type; every call throws
        /// NotSupportedException.
        /// </summary>
        public string ToXml()
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns the Model of the current System object, so the text changes whenever System or
        /// its Model is replaced.
        /// </summary>
        public override string ToString()
        {
            return System.Model;
        }
    }
}
