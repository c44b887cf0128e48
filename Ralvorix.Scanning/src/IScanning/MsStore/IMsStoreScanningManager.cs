using System;
using System.Collections.Generic;
using System.Management;
using Ralvorix.Service.Domain.MsStore;

namespace Ralvorix.IScanning.MsStore
{
    /// <summary>
    /// Store app inventory of one signed-in user over WMI, and the installed state of known
    /// packages.
    /// </summary>
    public interface IMsStoreScanningManager
    {
        bool MsStorePerformanceEnabled { get; set; }

        bool RemoveUninstalledAppsEnabled { get; set; }

        MsStoreScanOutcome ScanMsStoreApps(ManagementScope managementScope, ConnectionOptions connectionOptions, string loggedOnUserSid, Action<string> progressCallback);

        Dictionary<string, MsStorePackageState> GetPackageStates(ManagementScope managementScope, ConnectionOptions connectionOptions, IReadOnlyCollection<string> packageFullNames, Action<string> progressCallback);
    }
}
