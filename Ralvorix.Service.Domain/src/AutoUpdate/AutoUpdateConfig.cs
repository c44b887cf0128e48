/*
 * Holds the auto-update settings and state flags, such as whether an update is installing or a
 * check for updates is running, along with the primary server and days.
 */
using System;

namespace Ralvorix.Service.Domain.AutoUpdate;

public class AutoUpdateConfig
{
    public int AutoUpdateId { get; set; }
    public DateTime AvailableUpdateInstallationTimeFrameStart { get; set; }

    public int AutoUpdateType { get; set; }

    public DateTime? LastChanged { get; set; }
    public bool IsAutoUpdateTriggeredByUser { get; set; }
    public bool IsAutoUpdateInstalling { get; set; }

    public DateTime? LastTimeCheckedForUpdates { get; set; }
    public bool IsFetcherCheckingForUpdates { get; set; }

    public string PrimaryServer { get; set; }
    public string Days { get; set; }
}
