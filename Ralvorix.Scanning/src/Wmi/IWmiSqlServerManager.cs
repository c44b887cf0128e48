/*
 * Contract for reading SQL Server details from a Windows host over WMI. It covers the cluster and
 * its nodes, one instance's authentication mode, service properties as a name-value dictionary,
 * and lists of servers through three separate scan methods. Every method takes the ManagementScope
 * and ConnectionOptions to use, so the caller owns the connection.
 */
using System.Collections.Generic;
using System.Management;

using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.SQL_Server;
using Ralvorix.Service.Domain.SQL_Server.Enums;

namespace Ralvorix.Scanning.Wmi
{
    public interface IWmiSqlServerManager
    {
        SqlServerCluster GetSqlCluster(ManagementScope scope, ConnectionOptions connectionOptions);
        List<SqlServerClusterNode> GetSqlClusterNodes(ManagementScope scope, ConnectionOptions connectionOptions);
        SqlAuthenticationMode GetSqlAuthenticationMode(string instanceId, ManagementScope scope, ConnectionOptions connectionOptions);
        Dictionary<string, string> GetAdvancedSqlServiceData(string _namespace, string serviceName, ManagementScope scope, ConnectionOptions connectionOptions);
        List<SqlServer> ScanSqlServers(ManagementScope scope, ConnectionOptions connectionOptions);
        List<SqlServer> ScanSqlServer2000(ManagementScope scope, ConnectionOptions connectionOptions);
        List<SqlServer> ScanSqlServerInfo(ManagementScope scope, ConnectionOptions connectionOptions);
    }
}
