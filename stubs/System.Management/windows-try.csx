// Try: the agent's Windows branch on this machine. Fills Mono's registry and certificate
// store with the registry side of the described machine, then does what InventoryFactory does on
// Windows (ComputerScanReader, WindowsInventoryComputer with ScanRunner's scanners) and writes the
// serialized scan. Run from the agent's output folder with Mono's csharp; see README.
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Microsoft.Win32;
using Ralvorix.Echo.Client.BL;
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Scanning.Helper;
using Ralvorix.Scanning.Windows.CertificateScanning;
using Ralvorix.Scanning.Windows.DriverScanning;
using Ralvorix.Scanning.Windows.FirewallScanning;
using Ralvorix.Scanning.Windows.MsStore;
using Ralvorix.Scanning.Windows.Wmi;

var dataFolder = Path.GetDirectoryName(Environment.GetEnvironmentVariable("RALVORIX_WMI_MACHINE"));

static class Try
{
    public static void Fill(string key, params object[] namesAndValues)
    {
        using (var k = Registry.LocalMachine.CreateSubKey(key))
            for (var i = 0; i < namesAndValues.Length; i += 2) k.SetValue((string)namesAndValues[i], namesAndValues[i + 1]);
    }
}

var Uninstall = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";
Try.Fill(Uninstall + "{23170F69-40C1-2702-2201-000001000000}", "DisplayName", "7-Zip 22.01 (x64 edition)", "DisplayVersion", "22.01.00.0",
    "Publisher", "Igor Pavlov", "InstallDate", "20230315", "InstallLocation", @"C:\Program Files\7-Zip\", "WindowsInstaller", 1);
Try.Fill(Uninstall + "Notepad++", "DisplayName", "Notepad++ (64-bit x64)", "DisplayVersion", "8.5.8", "Publisher", "Notepad++ Team",
    "InstallLocation", @"C:\Program Files\Notepad++");
Try.Fill(Uninstall + "KB5031356", "DisplayName", "Hidden system component", "SystemComponent", 1);
Try.Fill(@"SYSTEM\CurrentControlSet\Services\Spooler", "DisplayName", "Print Spooler", "ImagePath", @"C:\Windows\System32\spoolsv.exe", "Start", 2);
Try.Fill(@"SYSTEM\CurrentControlSet\Services\wuauserv", "DisplayName", "Windows Update", "Start", 3);
Try.Fill(@"SOFTWARE\Microsoft\SystemCertificates\My");
Try.Fill(@"SYSTEM\CurrentControlSet\Control\Print\Environments\Windows x64\Drivers\Version-4\Microsoft",
    "DriverVersion", "10.0.19041.1", "DriverDate", "06/21/2006", "Manufacturer", "Microsoft", "Provider", "Microsoft",
    "InfPath", @"C:\Windows\INF\ntprint.inf", "Print Processor", "winprint", "Printer Environment", "Windows x64");

// The certificate goes into the store the registry names (Mono gives key names in lower case).
var storeName = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\SystemCertificates").GetSubKeyNames()[0];
var store = new X509Store(@"\\" + Environment.MachineName + @"\" + storeName, StoreLocation.LocalMachine);
store.Open(OpenFlags.ReadWrite);
store.Add(new X509Certificate2(Path.Combine(dataFolder, "try-certificate.cer")));
store.Close();

var windowsScan = new ComputerScanReader().ScanComputer() as WindowsScan;
var computer = new WindowsInventoryComputer(windowsScan, new ConfigSettings(), new DriverScanner(new WmiScanner()),
    new CertificateScanningService(new X509StoreFactory(), new CertificateScanner()), new MsStoreScanningManager(),
    new FirewallManager(new MuiCacheManagerEmpty()), null);
Console.WriteLine(new ScanResultSerializer("1.0.0.0").SerializeScanResult(computer.ScanComputer()));
