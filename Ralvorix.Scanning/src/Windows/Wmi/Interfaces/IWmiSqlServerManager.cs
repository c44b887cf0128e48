using System.Collections.Generic;
using System.Management;
using Ralvorix.Service.Domain.SQL_Server;
using Ralvorix.Service.Domain.SQL_Server.Enums;

namespace Ralvorix.Scanning.Windows.Wmi.Interfaces
{
    /// <summary>
    /// All members take the scope and connection options the caller has set up for the target
    /// machine.
    /// </summary>
    public interface IWmiSqlServerManager
    {
        SqlServerCluster GetSqlCluster(ManagementScope scope, ConnectionOptions connectionOptions);

        List<SqlServerClusterNode> GetSqlClusterNodes(ManagementScope scope, ConnectionOptions connectionOptions);

        /// <summary>
        /// instanceId chooses which SQL Server instance to read the authentication mode for.
        /// </summary>
        SqlAuthenticationMode GetSqlAuthenticationMode(string instanceId, ManagementScope scope, ConnectionOptions connectionOptions);

        /// <summary>
        /// Reads extra data for one SQL service from the given WMI namespace as name and value
        /// pairs.
        /// </summary>
        Dictionary<string, string> GetAdvancedSqlServiceData(string _namespace, string serviceName,
            ManagementScope scope, ConnectionOptions connectionOptions);

        List<SqlServer> ScanSqlServers(ManagementScope scope, ConnectionOptions connectionOptions);

        /// <summary>
        /// Scan the WMI for any available SQL Server 2000 instances
        /// </summary>
        /// <param name="scope">The WMI scope</param>
        /// <param name="connectionOptions">The WMI connection options</param>
        /// <returns>List with any available SQL Server 2000 instances</returns>
        List<SqlServer> ScanSqlServer2000(ManagementScope scope, ConnectionOptions connectionOptions);

        /// <summary>
        /// Scan the WMI for any available SQL Server instances
        /// </summary>
        /// <param name="scope">The WMI scope</param>
        /// <param name="connectionOptions">The WMI connection options</param>
        /// <returns>List with any available SQL Server instances</returns>
        List<SqlServer> ScanSqlServerInfo(ManagementScope scope, ConnectionOptions connectionOptions);

        /// <summary>
        /// Get the available versions of all SQL Server instances
        /// </summary>
        /// <param name="scope">The WMI scope</param>
        /// <param name="connectionOptions">The WMI connection options</param>
        /// <returns>List with all discovered SQL Server versions</returns>
        List<SqlServer> GetSqlServerVersions(ManagementScope scope, ConnectionOptions connectionOptions);

    }
}
