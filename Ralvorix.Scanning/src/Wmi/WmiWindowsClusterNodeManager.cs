/*
 * Reads a Windows failover cluster's name, FQDN, node names and cluster IP over WMI.
 * ScanWindowsCluster gets a root/mscluster scope from WmiUtils.GetScope using the caller's scope
 * and options, connects it, and then runs three forward-only queries in turn, for the cluster, its
 * IP address resources and its nodes. It builds a WindowsCluster from the first cluster row that
 * has both Name and fqdn, then adds nodes and the IP if those queries produced lists. Failures are
 * logged at debug level unless the message mentions an invalid namespace.
 */
using System;

using System.Collections.Generic;

using System.Linq;

using System.Management;

using Ralvorix.Service.Domain.WindowsCluster;
using Ralvorix.Service.Utilities.Logging;
using Ralvorix.Service.Utilities.Wmi;




namespace Ralvorix.Scanning.Wmi

{

    /// <summary>

    /// Provides methods to query and analyze information about a Windows Cluster via WMI.

    /// </summary>

    public class WmiWindowsClusterNodeManager : IWmiWindowsClusterNodeManager

    {
        /// <summary>
        /// Returns null when scope is null, when the connection or the cluster query throws, or
        /// when no cluster row has both Name and fqdn.
        /// </summary>
        public WindowsCluster ScanWindowsCluster(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            WindowsCluster windowsCluster = null;
            if (scope == null)
            {
                Logging.LogSection(LogSection.WindowsCluster, LogLevel.Debug, @"No management scope given for the Windows cluster scan");
                return windowsCluster;
            }
            ManagementScope nameSpaceScope;
            List<ManagementObject> clusters = null;
            List<ManagementObject> ipResources = null;
            List<ManagementObject> nodes = null;
            try
            {
                nameSpaceScope = WmiUtils.GetScope(@"root/mscluster", scope, connectionOptions, true);
                // Connect runs explicitly, so a missing namespace throws here and is caught below
                // instead of surfacing later.
                nameSpaceScope.Connect();
                // The queries run in order, so if a later one throws, the earlier lists stay
                // filled and the later ones stay null.
                clusters = WmiUtils.GetForwardOnlyObjectCollection(@"select * from mscluster_cluster", nameSpaceScope, false, 15).OfType<ManagementObject>().ToList();
                ipResources = WmiUtils.GetForwardOnlyObjectCollection(@"SELECT Name, IPAddress, Address FROM MSCluster_Resource WHERE Type = 'IP Address'", nameSpaceScope, false, 15).OfType<ManagementObject>().ToList();
                nodes = WmiUtils.GetForwardOnlyObjectCollection(@"SELECT Name FROM mscluster_node", nameSpaceScope, false, 15).OfType<ManagementObject>().ToList();
            }
            catch (Exception exception)
            {
                if (!exception.Message.ToLowerInvariant().Contains(@"invalid namespace"))
                {
                    Logging.LogSection(LogSection.WindowsCluster, LogLevel.Debug, string.Format(@"{0} || {1}", scope.Path, exception.Message));
                }
            }
            // Clusters is null only when the catch ran before the first query finished, so nothing
            // about the cluster is known.
            if (clusters == null)
            {
                return null;
            }
            foreach (var clusterObject in clusters)
            {
                // Only the first row with both values is used, and break stops the loop there.
                // Each row that fails the check is disposed before the next one is tried.
                if (clusterObject?[@"Name"] != null && clusterObject[@"fqdn"] != null)
                {
                    windowsCluster = new WindowsCluster
                    {
                        Name = clusterObject[@"Name"].ToString(),
                        Fqdn = clusterObject[@"fqdn"].ToString()
                    };
                    break;
                }
                clusterObject?.Dispose();
            }
            if (windowsCluster == null)
            {
                return null;
            }
            // Nodes is null when its query threw. The cluster is then returned with no nodes added
            // rather than failing.
            if (nodes != null)
            {
                foreach (var nodeObject in nodes)
                {
                    if (nodeObject != null)
                    {
                        windowsCluster.ClusterNodes.Add(new WindowsClusterNode {AssetName = nodeObject.Properties["Name"].Value.ToString()});
                    }
                    nodeObject?.Dispose();
                }
            }
            if (ipResources != null)
            {
                foreach (var resourceObject in ipResources)
                {
                    // Only the resource named Cluster IP Address supplies the cluster IP. If none
                    // has that name, IpAddress stays unset.
                    if (string.Equals(resourceObject[@"Name"].ToString(), "Cluster IP Address", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The ipaddress property holds an embedded object, so it is cast to
                        // ManagementBaseObject and its Address value is read as text.
                        windowsCluster.IpAddress = ((ManagementBaseObject) resourceObject[@"ipaddress"]).Properties["Address"].Value.ToString();
                        break;
                    }
                    resourceObject.Dispose();
                }
            }
            // The result may lack nodes or an IP, depending on which of the later queries
            // succeeded and matched.
            return windowsCluster;
        }
    }
}
