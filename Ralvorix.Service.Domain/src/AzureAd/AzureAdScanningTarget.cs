/*
 * Defines one Azure AD scanning target, decides whether it is due, and tracks a running scan.
 * IsScanNow reads Enabled, LastScanned, ScanNow and the schedule. ScanTriggered stores a start
 * time that makes ScanIsRunning true, and ScanFinished clears it, so they must be called in that
 * order.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.ScanningTargetCredentials;
using Ralvorix.Service.Domain.ScanningTargets;
using Ralvorix.Service.Domain.ScanSchedules;

namespace Ralvorix.Service.Domain.AzureAd;

public class AzureAdScanningTarget : ScanningTarget<ScanSchedule>, IClonable<AzureAdScanningTarget>
{
    public string Name { get; set; }

    /// <summary>
    /// Starts as DateTime.MinValue, not null.
    /// </summary>
    public DateTime? LastUpdate { get; set; } = new DateTime();
    /// <summary>
    /// Private, so only ScanTriggered, ScanFinished and Clone set it.
    /// </summary>
    private DateTime? ScanStartDate { get; set; }

    /// <summary>
    /// Gets a value indicating whether a ScanTriggered has been called without a ScanFinished.
    /// </summary>
    public bool ScanIsRunning => ScanStartDate.HasValue;

    public List<AzureAdScanningTargetCredential> Credentials { get; set; } =
        new List<AzureAdScanningTargetCredential>();

    //One-To-One
    public override int Id { get; set; }
    public int ScheduleId { get; set; }
    public override ScanSchedule ScanSchedule { get; set; }

    /// <summary>
    /// ScanSchedule is cloned, so it must not be null here; Name and Credentials are not copied,
    /// which leaves the clone with a null Name and an empty list.
    /// </summary>
    public AzureAdScanningTarget Clone()
    {
        return new AzureAdScanningTarget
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
            CloudId = CloudId,
            ScanStartDate = ScanStartDate
        };
    }

    public bool IsScanNow()
    {
        if (!Enabled)
        {
            return false;
        }

        // A target that was never scanned is due at once: with Enabled true and LastScanned null
        // this returns true without asking the schedule.
        return !LastScanned.HasValue || ScanNow || ScanSchedule.IsScheduledNow(LastScanned);
    }

    // Same as with ScanFinished: these events must be fired when a scan for this scanning target technology was begun.
    public void ScanTriggered(DateTime scanStartDate)
    {
        // Overwrites any earlier start time without a check, so a second call keeps the later
        // time.
        ScanStartDate = scanStartDate;
    }

    public void ScanFinished()
    {
        const string errorMessage = "Scan for this scanning target must be triggered before calling ScanFinished";

        if (ScanStartDate == null)
        {
            throw new InvalidOperationException(errorMessage);
        }

        ScanStartDate = null;
    }
}
