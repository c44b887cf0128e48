/*
 * Declares scans of Windows cluster Hyper-V logs and of Hyper-V logs on a named target. Both
 * methods share one shape: a target, a nullable previous scan date, the start time of the current
 * scan, a SystemCredential and a caller-supplied list of error strings. Each returns an enumerable
 * of log records.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Domain.HyperV;


namespace Ralvorix.Scanning.Windows.HyperVScanning
{
    public interface IHyperVManager
    {
        IEnumerable<WindowsClusterLog> ScanWindowsClusterHyperVLog(
            string target,
            DateTime? lastWindowsClusterLogScanDate,
            DateTime startCurrentWindowsClusterLogScan,
            SystemCredential credential,
            List<string> scanningTargetErrors);
        IEnumerable<HyperVLog> ScanHyperVLogs(
            string target,
            DateTime? lastHyperVLogScanDate,
            DateTime startCurrentHyperVLogScan,
            SystemCredential credential,
            List<string> scanningTargetErrors);
    }
}
