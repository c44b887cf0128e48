namespace Ralvorix.Service.Domain.Mac
{
    /// <summary>
    /// Hardware overview section of a Mac scan; MacScanMapper takes the asset name, model and
    /// serial number from it.
    /// </summary>
    public class MacHardwareOverview
    {
        public string MachineName { get; set; }
        public string MachineModel { get; set; }
        public string SerialNumber { get; set; }
    }

    // Other sections of a Mac scan result (MacScanResult, MacPower). No code reads or writes their
    // members, so each holds none.
    public class MacExtension { }
    public class MacFramework { }
    public class MacAudio { }
    public class MacDiscBurning { }
    public class MacDiagnostics { }
    public class MacBluetooth { }
    public class MacCardReader { }
    public class MacComponent { }
    public class MacMemory { }
    public class MacDisplayDataType { }
    public class MacFireWire { }
    public class MacNetwork { }
    public class MacModem { }
    public class MacNetworkVolume { }
    public class MacHardDisk { }
    public class MacBatteryModel { }
    public class MacAcPower { }
    public class MacBatteryPower { }
}
