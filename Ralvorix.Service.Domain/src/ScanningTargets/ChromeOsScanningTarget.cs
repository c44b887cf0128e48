/*
 * Describes a ChromeOS scan target with its schedule, server name and attached credentials. Clone
 * gives a copy with its own schedule object. IsScanNow combines the enabled flag, the last scan
 * time, the ScanNow flag and the schedule into a single due-now answer.
 */
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.ScanningTargetCredentials;
using Ralvorix.Service.Domain.ScanSchedules;
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets;

public class ChromeOsScanningTarget : ScanningTarget<ScanSchedule>, IClonable<ChromeOsScanningTarget>, IHasScheduleId
{
    public ChromeOsScanningTarget()
    {
        LastUpdate = new DateTime();
        // An empty collection expression, so the credential list is never null on a new object.
        ChromeOsScanningTargetCredentials = [];
    }

    public override int Id { get; set; }
    public int ScheduleId { get; set; }

    public override ScanSchedule ScanSchedule { get; set; }

    public override string ServerName { get; set; }

    public DateTime? LastUpdate { get; set; }

    public List<ChromeOsScanningTargetCredential> ChromeOsScanningTargetCredentials { get; set; }

    /// <summary>
    /// ScanSchedule must be non-null. The credential list is not copied; the clone keeps the empty
    /// list its constructor creates.
    /// </summary>
    public ChromeOsScanningTarget Clone()
    {
        return new ChromeOsScanningTarget
        {
            Id = Id,
            ScheduleId = ScheduleId,
            ScanSchedule = ScanSchedule.Clone(),
            Enabled = Enabled,
            LastScanned = LastScanned,
            ScanNow = ScanNow,
            Description = Description,
            ErrorText = ErrorText,
            ServerName = ServerName,
            LastUpdate = LastUpdate,
            CloudId = CloudId
        };
    }

    /// <summary>
    /// The short-circuit order means ScanSchedule is read only when the target is enabled, already
    /// scanned and not flagged ScanNow. So an enabled, never-scanned target returns true even with
    /// a null schedule.
    /// </summary>
    public bool IsScanNow()
    {
        if (!Enabled)
            return false;

        return !LastScanned.HasValue || ScanNow || ScanSchedule.IsScheduledNow(LastScanned);
    }
}
