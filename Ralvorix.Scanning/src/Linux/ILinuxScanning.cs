/*
 * Declares the Linux scan entry points: a local scan, a scan of an ILinux device, and a device
 * identification pass. Each reads through an IDataSource and returns a LinuxScanResult.
 */
using Ralvorix.Scanning.Linux.IValidators;
using Ralvorix.Service.Domain.Linux;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Service.Domain.Scanning.Enums;
using Ralvorix.Service.Utilities.DataSource;
using System;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux
{

    public interface ILinuxScanning
    {
        /// <summary>
        /// Takes the interval dictionary, keyed by int, already built; scanType defaults to
        /// NonForce, and fileScanningPaths may be null.
        /// </summary>
        LinuxScanResult ScanLinuxLocal(IDataSource dataSource, ILinux asset, Dictionary<int, Service.Domain.ScannedItemInterval> linuxScanIntervalWaitTimeFields = null, ScanType scanType = ScanType.NonForce, IEnumerable<string> fileScanningPaths = null);

        /// <summary>
        /// Instead of a ready dictionary, takes a function that builds it from the device, a string
        /// and a LinkedList&lt;string&gt;; serverName defaults to an empty string.
        /// </summary>
        LinuxScanResult ScanLinux(IDataSource dataSource, ILinux device, Func<ILinux, string, LinkedList<string>, Dictionary<int, Service.Domain.ScannedItemInterval>> getLinuxScanIntervalWaitTimeFields = null, ScanType scanType = ScanType.NonForce, IEnumerable<string> fileScanningPaths = null, string serverName = "");

        LinuxScanResult GetDeviceIdentificationInfo(IDataSource dataSource, ILinux device);

    }
}
