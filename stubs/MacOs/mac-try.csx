// Try: the agent's Mac branch on this machine, over the macOS stand-in (system_profiler
// in this folder, first on PATH). Runs what EchoClient runs on a Mac, MacInventoryComputer.ScanComputer
// over a ShellDataSource, prints the serialized scan and then which sections carry values. Run
// from the agent's output folder with Mono's csharp; see README.
using Ralvorix.Echo.Client.BL.Scanning;
using Ralvorix.Echo.Client.BL.Scanning.Model.Mac;
using Ralvorix.Service.Domain.Mac;
using Ralvorix.Service.Utilities.DataSource;

var scan = (MacScanResult)new MacInventoryComputer().ScanComputer(new ShellDataSource(null, Environment.UserName, "trymac"));
Console.WriteLine(new ScanResultSerializer("try").SerializeScanResult(scan));
foreach (var field in typeof(MacScanResult).GetFields().Where(f => f.DeclaringType == typeof(MacScanResult)))
    Console.WriteLine(field.Name + ": " + (field.GetValue(scan) == null ? "null (not collected)" : "carries values"));
