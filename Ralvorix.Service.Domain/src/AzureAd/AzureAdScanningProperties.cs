/*
 * Carries the options for an Azure AD scan: whether to include disabled devices and users, the
 * database time, and the target's last scan time.
 */
using System;

// ReSharper disable once CheckNamespace
namespace Ralvorix.Service.Domain.AzureAd;

public class AzureAdScanningProperties
{
    public AzureAdScanningProperties()
    {
    }

    public bool ScanDisabledAzureAdDevices { get; set; }
    public bool ScanDisabledAzureAdUsers { get; set; }
    public DateTime DatabaseTime { get; set; }
    public DateTime? TargetLastScanDateTime { get; set; }
}
