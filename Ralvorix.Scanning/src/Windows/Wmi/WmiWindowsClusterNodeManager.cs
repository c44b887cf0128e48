/*
 * Reads one Windows cluster's name, FQDN, member nodes and an IP address from the MSCLUSTER WMI
 * namespace, reached through a ManagementScopeDisposer built on the caller's scope. It returns
 * null when the scope is null, when the wrapper reports an error, or when no cluster object has
 * both a Name and an Fqdn. Nodes and the address are added only after a cluster is found. Every
 * exception is caught, and errors mentioning "invalid namespace" are not logged. Whatever was
 * built before the exception is still returned, so a cluster may come back with only some of its
 * nodes or without an IP address.
 */
using System;
using System.Linq;
using System.Management;
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Wmi;

namespace Ralvorix.Scanning.Windows.Wmi
{
    public class WmiWindowsClusterNodeManager : IWmiWindowsClusterNodeManager
    {
        public WindowsCluster ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions, IDateTimeService dateTimeService)
        {
            // Starts as null so that an exception thrown before a cluster is found makes the
            // method return null.
            WindowsCluster windowsCluster = null;

            if (scope == null)
            {
                Logger.LogSection(LogSection.SCAN, LogLevel.E, "Scope cannot be null",
                    LoggingType.DISK);
                return null;
            }

            try
            {
                using (var wmi = new ManagementScopeDisposer(WmiSubKeys.WindowsCluster,
                    scope, connectionOptions, false))
                {
                    if (wmi.Error)
                    {
                        // windowsCluster is still null at this point, so this returns null.
                        return windowsCluster;
                    }

                    var windowsClusters = WmiUtils.GetForwardOnlyObjectCollection(WmiNamespaces.MSCluster_Cluster, wmi.Scope);

                    foreach (var windowsClusterResult in windowsClusters)
                    {
                        // Skips cluster objects missing either property, so ToString below is
                        // never called on a null value.
                        if (windowsClusterResult?[WmiProperties.Cluster.Name] == null || windowsClusterResult[WmiProperties.Cluster.Fqdn] == null)
                        {
                            continue;
                        }

                        windowsCluster = new WindowsCluster(){Name = windowsClusterResult[WmiProperties.Cluster.Name].ToString(), Fqdn = windowsClusterResult[WmiProperties.Cluster.Fqdn].ToString()};
                        // Only the first cluster with both properties is used, and any later ones
                        // are ignored.
                        break;
                    }

                    if (windowsCluster == null)
                    {
                        return null;
                    }

                    var clusterNodes = WmiUtils.GetForwardOnlyObjectCollection(WmiNamespaces.MSCluster_Node, wmi.Scope);

                    foreach (var clusterNodeResult in clusterNodes)
                    {
                        if (clusterNodeResult == null)
                        {
                            continue;
                        }

                        // ToString is called on the node Name without a null check, so a node
                        // without a Name throws. The catch block then returns the cluster with the
                        // nodes collected so far.
                        windowsCluster.ClusterNodes.Add(new WindowsClusterNode()
                        {
                            AssetName = clusterNodeResult[WmiProperties.ClusterNode.Name].ToString(),
                            LastChanged = dateTimeService.GetDatabaseDateTime()
                        });
                    }

                    var clusterIpAddresses =
                        WmiUtils.GetForwardOnlyObjectCollection(WmiNamespaces.MSCluster_NetworkInterface, wmi.Scope);
                    
                    if (clusterIpAddresses != null)
                    {
                        // Address is read as an embedded object, and the first interface whose
                        // Value is not null is chosen.
                        var clusterIpAddress =
                            clusterIpAddresses.FirstOrDefault(IpAddress =>
                                ((ManagementBaseObject) IpAddress[WmiProperties.ClusterIpAddress.Address]).Properties[
                                    WmiProperties.ClusterIpAddress.Value].Value != null);
                        if (clusterIpAddress != null)
                        {
                            windowsCluster.IpAddress =
                                ((ManagementBaseObject) (clusterIpAddress[WmiProperties.ClusterIpAddress.Address]))
                                .Properties[WmiProperties.ClusterIpAddress.Value].Value.ToString();
                        }
                    }
                    
                }
            }
            catch (Exception exp)
            {
                // The message is lowercased first so that the "invalid namespace" check ignores
                // case.
                if (!exp.Message.ToLowerInvariant().Contains("invalid namespace"))
                    Logger.LogSection(LogSection.SCAN, LogLevel.E,
                        string.Format("Could not get Windows Cluster Data for {0}: {1}.", scope.Path, exp.Message),
                        LoggingType.DISK);
            }

            return windowsCluster;
        }
    }
}
