/*
 * Contract for reading a Windows cluster through a WMI scope and connection options, given an
 * IDateTimeService.
 */
using System.Management;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Utilities;

namespace Ralvorix.Scanning.Windows.Wmi.Interfaces
{
    public interface IWmiWindowsClusterNodeManager
    {
        WindowsCluster ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions, IDateTimeService dateTimeService);
    }
}
