/*
 * Numbers every device and asset category the scanner knows. Gaps in the sequence, such as 7 to 9,
 * 14 and 21, are unassigned, and Windows is the only negative value. System.ComponentModel
 * supplies the Description attributes that give two members a display name containing a space or a
 * hyphen. The last block adds categories from 297 to 307, along with two aliases of Unknown.
 */
using System.ComponentModel;

namespace Ralvorix.Service.Utilities.BaseClasses
{
    public enum AssetTypes
    {
        /// <summary>
        /// Windows is -1, below Unknown, so a test such as "type &gt; 0" excludes Windows as well
        /// as Unknown.
        /// </summary>
        Windows = -1,
        /// <summary>
        /// Zero is the value a default or uninitialised AssetTypes field holds.
        /// </summary>
        Unknown = 0,
        Networkdevice = 1,
        Firewall = 2,
        NAS = 3,
        Router = 4,
        SAN = 5,
        Switch = 6,
        
        VoipPhone = 10,
        Linux = 11,
        Unix = 12,
        Macintosh = 13,
        Webserver = 15,
        Printer = 16,
        WirelessAccessPoint = 17,
        Vmwareserver = 18,
        Fibreswitch = 19,
        UPS = 20,
        
        WindowsCE = 22,

        Camera = 24,
        Terminal = 25,
        VpnDevice = 26,
        
        VoipGateway = 30,

        AlarmSystem = 33,
       
        CableModem = 35,
     
        RemoteAccessController = 38,
        Hub = 40,
        Bridge = 41,

        Xenserver = 52,
        Mailserver = 53,
        
        FtpServer = 57,
       
        ProxyServer = 61,
       
        MusicSystem = 65,
        
        IOS = 68,
        VCenter = 69,

        /// <summary>
        /// The display text comes from DescriptionAttribute through reflection; looking up any
        /// member without the attribute finds none, so a display helper needs its own fallback.
        /// </summary>
        [Description("Vmware Guest")]
        VmwareGuest = 70,

        CitrixPool = 71,

        CitrixGuest = 72,

        AzureResourceGroup = 73,
        AzureVM = 74,

        AwsEc2Vpc = 76,
        AwsEc2Classic = 77,
        AwsEc2Instance = 78,
        
        ChromeOs = 84,
        Chromecast = 85,
        GameDevice = 86,
        SmartTv = 87,
        DvdBluray = 88,
        HomeAutomation = 89,
        MediaSystem = 90,

        WindowsPhone = 91,

        [Description("Hyper-V Guest")]
        HyperVGuest = 92,

        BlackBerry = 93,

        /// <summary>
        /// Mobile and consumer device types start at 200, which leaves 94 to 199 unused.
        /// </summary>
        Android = 200,
        CellPhone = 201,
        EReader = 202,
        
        iPad = 204,
        iPod = 205,
        iPhone = 206,

        Monitor = 208,

        Projector = 210,
        Scanner = 211,
        Tablet = 212,
        Appliance = 213,
        Arduino = 214,
        Automotive = 215,
        BabyMonitor = 216,
        Barcode = 217,
        Battery = 218,
        Bell = 219,
        Car = 220,
        CircuitCard = 221,
        Cleaner = 222,
        Clock = 223,
        Cloud = 224,
        Communication = 225,
        Computer = 226,
        Conferencing = 227,
        ControlPanel = 228,
        Database = 229,
        Desktop = 230,
        DiscPlayer = 231,
        DomainServer = 232,
        DomotzBox = 233,
        Energy = 234,
        FileServer = 235,
        Fingbox = 236,
        Fitness = 237,
        Fridge = 238,
        Garage = 239,
        HealthMonitor = 240,
        Heating = 241,
        Humidity = 242,
        Industrial = 243,
        KeyLock = 244,
        Laptop = 245,
        Light = 246,
        Loudspeaker = 247,
        Medical = 248,
        Microphone = 249,
        Mobile = 250,
        MotionDetector = 251,
        Music = 252,
        NetworkAppliance = 253,
        PetMonitor = 254,

        Photos = 255,
        PoePlug = 256,
        Pool = 257,
        POS = 258,
        PowerSystem = 259,
        Processor = 260,
        Radio = 261,
        Raspberry = 262,
        RemoteControl = 263,
        RFID = 264,
        Robot = 265,
        Satellite = 266,
        Scale = 267,
        SecuritySystem = 268,
        Sensor = 269,
        Server = 270,
        Sleep = 271,
        SmallCell = 272,
        SmartController = 273,
        SmartHome = 274,
        SmartMeter = 275,
        SmartPlug = 276,
        Smoke = 277,
        SolarPanel = 278,
        SoundSystem = 279,
        Sprinkler = 280,
        STB = 281,
        StreamingDongle = 282,
        SurveillanceCamera = 283,
        Thermostat = 284,
        Toy = 285,
        USB = 286,
        VirtualMachine = 287,
        VoiceControl = 288,
        Washer = 289,
        Watch = 290,
        Wearable = 291,
        
        Wifi = 292,
        WifiExtender = 293,
        Gateway = 294,
        Weather = 295,

        OT = 296,

        // Types the domain part names (cloud and SCCM assets); Undefined (the agent's None) is the
        // initial state.
        Undefined = Unknown,
        None = Unknown,
        /// <summary>
        /// Every later member has an explicit value from 297 on; without one, a member placed after
        /// None would take 1 and collide with Networkdevice.
        /// </summary>
        ExtendedDisplay = 297,
        AzureStorageAccount = 298,
        AwsEc2 = 299,
        AzureVmClassic = 300,
        GoogleComputeEngine = 301,
        AwsRegion = 302,
        Domain_Controllers = 303,
        Member_Servers = 304,
        Workstations = 305,
        Servers_and_Workstations = 306,
        ExcludedTypes = 307,
    }
}
