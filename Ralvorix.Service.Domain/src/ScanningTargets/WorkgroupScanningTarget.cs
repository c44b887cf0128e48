/*
 * A scanning target for one workgroup that uses EmptyScanSchedule as its schedule type.
 */
using System;
using Ralvorix.Service.Domain.ScanSchedules;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets;

public class WorkgroupScanningTarget : ScanningTarget<EmptyScanSchedule>
{
    public WorkgroupScanningTarget()
    {
    }

    public WorkgroupScanningTarget(string workgroup, AsServer scanningServer)
    {
        // A null server throws before any field is set; the server is stored as ScanningScanner
        // and its Servername is copied, while the workgroup text is stored as given, even when
        // null.
        ScanningScanner = scanningServer ?? throw new ArgumentNullException(nameof(scanningServer));
        ServerName = scanningServer.Servername;
        Workgroup = workgroup;
    }

    public AsServer ScanningScanner { get; set; }

    /// <summary>
    /// Has no initializer, so it stays null until something assigns it.
    /// </summary>
    [NotMapped]
    public override EmptyScanSchedule ScanSchedule { get; set; }

    public override int Id { get; set; }

    public string Workgroup { get; set; }
}
