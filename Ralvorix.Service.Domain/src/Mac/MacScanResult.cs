/*
 * Bundles the Mac-specific sections of a scan into one result that extends the shared
 * ComputerScanResult base. Each section is a public field with no initializer, so all of them,
 * including the lists, start as null, and a reader must check each one before use. Single-object
 * sections such as MacPower or MacFirewall sit beside list sections such as MacPrinters.
 */
using System.Collections.Generic;
using Ralvorix.Service.Utilities.BaseClasses;

namespace Ralvorix.Service.Domain.Mac
{
    public class MacScanResult : ComputerScanResult
    {
        /// <summary>
        /// This field is typed as ScanningMacOsInfo, which is a different type from the MacOsInfo
        /// class that carries Id, AssetId and LastChanged.
        /// </summary>
        public ScanningMacOsInfo MacOSInfo;
        public List<MacApplication> MacApplicationList;
        public List<MacExtension> MacExtensionList;
        public List<MacFramework> MacFrameworkList;
        public List<MacStartupItem> MacStartupItemList;
        public List<MacPrefPane> MacPrefPaneList;
        public List<MacPrinterSoftware> MacPrinterSoftwareList;
        public MacHardwareOverview MacHwOverview;
        public List<MacAudio> MacAudio;
        public List<MacPrinter> MacPrinters;
        public List<MacDiscBurning> MacDiscBurning;
        public MacDiagnostics MacDiagnostics;
        public List<MacBluetooth> MacBluetooth;
        public List<MacCardReader> MacCardReaders;
        public List<MacComponent> MacComponents;
        public List<MacMemory> MacMemories;
        public List<MacDisplayDataType> MacDisplays;
        public List<MacFireWire> MacFireWires;
        public List<MacParallelAta> MacParallelATA;
        public List<MacSerialAta> MacSerialATA;
        public List<MacUsb> MacUSBList;
        public MacPower MacPower;
        public List<MacNetwork> MacNetworks;
        public List<MacModem> MacModems;
        public List<MacNetworkVolume> MacNetworkVolumes;
        public List<MacHardDisk> MacHardDisks;
        public MacFirewall MacFirewall;
        public List<MacLastUser> MacLastUsers;
    }
}
