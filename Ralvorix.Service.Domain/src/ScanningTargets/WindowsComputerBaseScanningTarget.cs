/*
 * Describes a Windows computer scanning target: a ScanScheduleBase schedule that starts as a new
 * instance, the scan type, the target text, the NetBIOS domain and the AsServer that runs the
 * scan.
 */
using System;
using Ralvorix.Service.Domain.ScanSchedules;
using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;

namespace Ralvorix.Service.Domain.ScanningTargets;

public class WindowsComputerBaseScanningTarget: ScanningTarget<ScanScheduleBase>
{
    public override ScanScheduleBase ScanSchedule { get; set; } = new();

    public WindowsComputerBaseScanningTarget()
    {

    }

    public WindowsComputerBaseScanningTarget(AsServer scanningServer)
    {
        // A null server throws here, before anything is set; otherwise the server's Servername is
        // copied into the inherited ServerName, so it keeps the value the server had at
        // construction.
        ScanningServer = scanningServer ?? throw new ArgumentNullException(nameof(scanningServer));
        ServerName = scanningServer.Servername;
    }

    public override int Id { get; set; }

    public int Scantype { get; set; }

    public string Scantarget { get; set; }

    public string Netbiosdomain { get; set; }

    public AsServer ScanningServer { get; set; }
}
