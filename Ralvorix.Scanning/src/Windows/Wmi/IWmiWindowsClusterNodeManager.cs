/*
 * Declares one WMI call that reads a WindowsCluster from a given ManagementScope.
 */
using System.Management;
using Ralvorix.Service.Domain.WindowsCluster;

namespace Ralvorix.Scanning.Windows.Wmi
{
  public interface IWmiWindowsClusterNodeManager
  {
    WindowsCluster ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions);
  }
}
