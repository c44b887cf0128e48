/*
 * Declares WMI reads for SQL Server: cluster and node details, an instance's authentication mode,
 * service data as string pairs, and lists of SQL Server instances. Every call takes a
 * ManagementScope together with its ConnectionOptions.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.SQL_Server;
using Ralvorix.Service.Domain.SQL_Server.Enums;
using System.Management;
using Ralvorix.Service.Domain.WindowsCluster;

namespace Ralvorix.Scanning.Windows.Wmi
{
  public interface IWmiSqlServerManager
  {
    SqlServerCluster GetSqlCluster(ManagementScope scope, ConnectionOptions connectionOptions);
    List<SqlServerClusterNode> GetSqlClusterNodes(ManagementScope scope, ConnectionOptions connectionOptions);
    /// <summary>
    /// instanceId selects the instance whose mode is returned.
    /// </summary>
    SqlAuthenticationMode GetSqlAuthenticationMode(string instanceId, ManagementScope scope, ConnectionOptions connectionOptions);
    Dictionary<string, string> GetAdvancedSqlServiceData(string _namespace, string serviceName, ManagementScope scope, ConnectionOptions connectionOptions);
    List<SqlServer> ScanSqlServers(ManagementScope scope, ConnectionOptions connectionOptions);
    List<SqlServer> ScanSqlServer2000(ManagementScope scope, ConnectionOptions connectionOptions);
    List<SqlServer> ScanSqlServerInfo(ManagementScope scope, ConnectionOptions connectionOptions);
  }
}
