/*
 * Contract for reading one Windows cluster's description through a given WMI scope and connection
 * options.
 */
using System.Management;
using Ralvorix.Service.Domain.WindowsCluster;

namespace Ralvorix.Scanning.Wmi
{
    public interface IWmiWindowsClusterNodeManager
    {
        WindowsCluster ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions);
    }
}
