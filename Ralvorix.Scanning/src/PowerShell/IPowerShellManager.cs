/*
 * Contract for fetching Windows cluster and Hyper-V log entries from a remote target. Each method
 * takes the target, the nullable date of the previous scan, the start of the current scan, a
 * SystemCredential and a caller-owned list for target errors.
 */
using System;
using System.Collections.Generic;
using System.Management;

using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.HyperV;
using Ralvorix.Service.Domain.WindowsCluster;

namespace Ralvorix.Scanning.PowerShell
{
    public interface IPowerShellManager
    {
        IEnumerable<WindowsClusterLog> ScanWindowsClusterHyperVLog(string target, DateTime? lastWindowsClusterLogScanDate,
            DateTime startCurrentWindowsClusterLogScan, SystemCredential credential,
            List<string> scanningTargetErrors);

        IEnumerable<HyperVLog> ScanHyperVLogs(string target, DateTime? lastHyperVLogScanDate, DateTime startCurrentHyperVLogScan,
            SystemCredential credential, List<string> scanningTargetErrors);
    }
}
