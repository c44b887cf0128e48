/*
 * Discovers SQL Server instances on a machine over WMI and builds SqlServer records with their
 * services, failover-cluster registry parameters, authentication mode, cluster and databases.
 * ScanSqlServerInfo is the entry point: it appends the results of ScanSqlServers, which reads the
 * per-service WMI namespaces, and then those of ScanSqlServer2000, which parses registry text from
 * the root\WMI\MsSql2005 namespace. ScanSqlServers calls GetAdvancedSqlServiceData,
 * GetSqlAuthenticationMode and GetSqlCluster for each clustered instance, and GetSqlCluster in
 * turn calls GetSqlClusterNodes. Failures are mostly logged or ignored at the level of a single
 * service or instance, so a scan returns whatever was collected before the error.
 */
using Ralvorix.Service.Domain.SQL_Server;
using Ralvorix.Service.Domain.SQL_Server.Enums;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Exceptions;
using Ralvorix.Service.Utilities.Logging;
using Ralvorix.Service.Utilities.Sql;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.Wmi;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;

namespace Ralvorix.Scanning.Wmi
{
    public class WmiSqlServerManager : IWmiSqlServerManager
    {
        /// <summary>
        /// The node query runs before the null check, so it is issued even when MSCluster_Cluster
        /// returns no object. In that case the method returns null, and a using statement over a
        /// null object skips disposal.
        /// </summary>
        public SqlServerCluster GetSqlCluster(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var managementScopeSqlCluster = WmiUtils.GetScope("MSCluster", scope, connectionOptions, true);
            using (var managementObject = WmiUtils.GetForwardOnlyObjectCollection("Select * from MSCluster_Cluster", managementScopeSqlCluster).OfType<ManagementObject>().FirstOrDefault())
            {
                // Nodes are read through a fresh MSCluster scope derived from the original scope
                // passed in, not from managementScopeSqlCluster.
                var clusterNodes = GetSqlClusterNodes(scope, connectionOptions);
                if (managementObject != null)
                {
                    return new SqlServerCluster
                    {
                        Name = managementObject["Name"].ToString(),
                        ClusterNodes = clusterNodes
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null when the collection itself is null, and an empty list when the query
        /// returns no nodes.
        /// </summary>
        public List<SqlServerClusterNode> GetSqlClusterNodes(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var sqlServerClusterNodesList = new List<SqlServerClusterNode>();
            var managementScopeSqlClusterNodes = WmiUtils.GetScope("MSCluster", scope, connectionOptions, true);
            var managementObjects = WmiUtils.GetForwardOnlyObjectCollection("SELECT * from MSCluster_Node", managementScopeSqlClusterNodes);
            using (managementObjects)
            {
                if (managementObjects == null) 
                    return null;

                foreach (var sqlClusterNodeObj in managementObjects)
                    sqlServerClusterNodesList.Add(new SqlServerClusterNode { Name = sqlClusterNodeObj["Name"].ToString() });

                return sqlServerClusterNodesList;
            }
        }

        /// <summary>
        /// HKEY_LOCAL_MACHINE is tried before HKEY_USERS, and the first hive for which
        /// GetRegistryKeysWithWmi returns non-null becomes the path prefix. If neither matches,
        /// sqlRegistry stays null, and string concatenation treats it as empty.
        /// </summary>
        public SqlAuthenticationMode GetSqlAuthenticationMode(string instanceId, ManagementScope scope, ConnectionOptions connectionOptions)
        {
            try
            {
                var registryKeys = new[] { Registry.HKEY_LOCAL_MACHINE, Registry.HKEY_USERS };
                string sqlRegistry = null;
                foreach (var key in registryKeys)
                    if (WmiUtils.GetRegistryKeysWithWmi(key, scope, connectionOptions) != null)
                    {
                        sqlRegistry = key;
                        break;
                    }

                var authResult = WmiUtils.GetRegistryValueWithWmi(sqlRegistry + @"SOFTWARE\Microsoft\Microsoft SQL Server\" + instanceId + @"\MSSQLServer", "LoginMode", scope, connectionOptions);
                // The registry value must unbox as uint before it is cast to int and then to the
                // enum. Any other type throws, and the catch returns Unknown, just as a missing
                // value does.
                return authResult != null ? (SqlAuthenticationMode)(int)(uint)authResult : SqlAuthenticationMode.Unknown;
            }
            catch (Exception ex)
            {
                Logging.Warn("Unable to load Authentication mode from registry " + ex.Message);
                return SqlAuthenticationMode.Unknown;
            }
        }

        /// <summary>
        /// Reads the FailoverClusterParameters values of one service from the StdRegProv class in
        /// root\&lt;_namespace&gt;. The returned dictionary matches keys case-insensitively and is
        /// empty, not null, when no rows come back.
        /// </summary>
        public Dictionary<string, string> GetAdvancedSqlServiceData(string _namespace, string serviceName, ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var data = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            var serviceNamespaceScope = WmiUtils.GetScope($"{@"root\"}{_namespace}", scope, connectionOptions, true);
            var managementObjects = WmiUtils.GetForwardOnlyObjectCollection($"SELECT DWORDValue,SZValue,InfoKeyName FROM StdRegProv WHERE sSubKeyName='SYSTEM\\CurrentControlSet\\Services\\{serviceName}\\FailoverClusterParameters' ", serviceNamespaceScope);
            using (managementObjects)
            {
                foreach (var managementObject in managementObjects)
                {
                    // A DWORDValue of 0 means the string value is used instead. For example,
                    // DWORDValue "0" with SZValue "abc" stores "abc", while DWORDValue "5" stores
                    // "5". A non-numeric DWORDValue makes int.Parse throw out to the caller.
                    var value = int.Parse(managementObject["DWORDValue"].ToString()) == 0
                        ? managementObject["SZValue"].ToString()
                        : managementObject["DWORDValue"].ToString();
                    // If InfoKeyName repeats, the later row overwrites the earlier one.
                    data[managementObject["InfoKeyName"].ToString()] = value;
                }
            }

            return data;
        }

        /// <summary>
        /// Only instances whose Win32_Service IsClustered value is 1 become SqlServer entries.
        /// Non-clustered instances can still add SqlServerService objects, but those are attached
        /// only to a matching clustered name.
        /// </summary>
        public List<SqlServer> ScanSqlServers(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Namespace: " + scope.Path + " username:" + connectionOptions.Username);
            var sqlServers = new List<SqlServer>();
            try
            {
                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Scanning SQL servers");
                var namespaceRootscvmmScope = WmiUtils.GetScope("root\\cimv2", scope, connectionOptions, false);
                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Getting the valid SQL Server Engine services");
                // Matches the default engine service MSSQLSERVER and named engine services of the
                // form MSSQL$<name>. Each service name is then used as a WMI namespace under root.
                var sqlServicesDetails = WmiUtils.GetForwardOnlyObjectCollection("SELECT * FROM win32_service WHERE name LIKE 'MSSQL$%' OR name='MSSQLSERVER'", namespaceRootscvmmScope);
                using (sqlServicesDetails)
                {
                    Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Checking the SQL Server Engine services");
                    if (sqlServicesDetails != null)
                    {
                        Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Querying for available SQL Server services");
                        foreach (var obj in sqlServicesDetails)
                        {
                            try
                            {
                                var instanceServiceName = obj["Name"].ToString();
                                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Service name = " + instanceServiceName);

                                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Getting SQL Server instance namespaces");
                                //get corresponding namespace:
                                var namespaceExtendedScope = WmiUtils.GetScope($@"{@"root\"}{instanceServiceName}", scope, connectionOptions, true);

                                var sqlServices = new List<SqlServerService>();
                                var cluserInstances = new List<string>();
                                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Getting the list of SQL Server services");
                                // The selected columns include IsClustered, which is read
                                // below. A cast failure there aborts the whole service through the
                                // outer catch.
                                var sqlServiceDetails = WmiUtils.GetForwardOnlyObjectCollection("SELECT StartMode,Name,State,DisplayName,IsClustered FROM Win32_Service WHERE DisplayName LIKE 'SQL Server (%'", namespaceExtendedScope, true);
                                using (sqlServiceDetails)
                                {
                                    Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Querying for available SQL Server Instance Names");
                                    foreach (var sqlInstanceObj in sqlServiceDetails)
                                    {
                                        var instanceName = sqlInstanceObj["Name"].ToString();
                                        Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Service name = " + instanceServiceName + " - Instance = " + instanceName);

                                        // An empty dictionary means the instance has no
                                        // failover-cluster parameters, so no SqlServerService is
                                        // created for it. The clustered check below still runs.
                                        var data = GetAdvancedSqlServiceData(instanceServiceName, instanceName, scope, connectionOptions);
                                        Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, $"Service count: {data.Count}");
                                        if (data.Count > 0)
                                        {
                                            Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Service " + instanceName + " found");
                                            var service = new SqlServerService
                                            {
                                                Name = instanceName,
                                                StartupType = (ServiceStartupType)int.Parse(sqlInstanceObj["StartMode"].ToString()),
                                                State = (ServiceState)int.Parse(sqlInstanceObj["State"].ToString()),
                                                InstanceId = data["InstallInstanceID"],
                                            };
                                            sqlServices.Add(service);
                                        }

                                        if ((uint)sqlInstanceObj["IsClustered"] == 1)
                                        {
                                            Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, $"SQL Server instance {instanceName} is clustered");
                                            cluserInstances.Add(instanceName);
                                        }
                                    }

                                    Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Querying for WMI Services finished");
                                }

                                Logging.DBG($"Amount of cluserInstances = {cluserInstances.Count}");
                                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Processing clustered SQL Server instances");

                                // The advanced data is read a second time for each clustered
                                // instance, this time to fill the SqlServer fields.
                                foreach (var clusterInstance in cluserInstances)
                                {
                                    var sqlServer = new SqlServer();

                                    //check for duplicates:
                                    if (!sqlServers.Any(s => s.ServiceName == clusterInstance))
                                        try
                                        {
                                            sqlServer.ServiceName = clusterInstance;

                                            Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Service name = " + instanceServiceName + " - Instance = " + clusterInstance);
                                            var data = GetAdvancedSqlServiceData(instanceServiceName, clusterInstance, scope, connectionOptions);

                                            Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Loading SQL Server instance details");
                                            sqlServer.Version = data.GetValueOrNull("Version");
                                            sqlServer.DataPath = data.GetValueOrNull("SQLPath");
                                            // Optional numeric values stay null when their key is
                                            // absent. A present but non-numeric value throws, and
                                            // the inner catch drops this instance only.
                                            sqlServer.SpLevel = data.GetValueOrNull("SPLevel") == null ? null : (int?)int.Parse(data.GetValueOrNull("SPLevel"));
                                            sqlServer.InstallPath = data.GetValueOrNull("SQLBinRoot");
                                            sqlServer.Language = data.GetValueOrNull("SQLLanguageVer") == null ? null : (int?)int.Parse(data.GetValueOrNull("SQLLanguageVer"));
                                            sqlServer.FileVersion = data.GetValueOrNull("SQLPath");
                                            sqlServer.SkuName = data.GetValueOrNull("Edition");
                                            sqlServer.IsWow64 = data.GetValueOrNull("WOW64") == null ? null : (int?)int.Parse(data.GetValueOrNull("WOW64"));
                                            sqlServer.IsClustered = data.GetValueOrNull("IsClustered") != null && int.Parse(data.GetValueOrNull("IsClustered")) == 1;
                                            sqlServer.InstanceId = data.GetValueOrNull("InstallInstanceID");
                                            sqlServer.InstanceName = data.GetValueOrNull("DataIntoName");
                                            // Links every service collected for this service
                                            // namespace whose Name equals the clustered instance
                                            // name.
                                            sqlServer.Services = sqlServices.Where(s => s.Name == clusterInstance).ToList();

                                            Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Loading SQL Server instance authentication mode");
                                            // The auth lookup receives InstanceId, which may be
                                            // null when the key is missing.
                                            sqlServer.SqlAuthenticationMode = GetSqlAuthenticationMode(sqlServer.InstanceId, scope, connectionOptions);

                                            sqlServer.DisplayVersion = SqlUtils.GetSqlServerVersion(sqlServer.Version) ?? "Unknown";

                                            if (sqlServer.IsClustered)
                                            {
                                                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Getting SQL Server Cluster information");
                                                var sqlCluster = GetSqlCluster(scope, connectionOptions);
                                                sqlServer.Cluster = sqlCluster;
                                            }

                                            // A service-pack level of exactly 0 is re-derived from
                                            // the version text through SqlUtils. It is replaced
                                            // only when that helper returns a non-empty string,
                                            // which must then parse as an int.
                                            if (sqlServer.SpLevel != null && sqlServer.SpLevel == 0)
                                            {
                                                var spLevelForSqlServer2016 = SqlUtils.GenerateSpLevelForSqlServer2016(sqlServer.Version);
                                                if (!string.IsNullOrEmpty(spLevelForSqlServer2016))
                                                {
                                                    sqlServer.SpLevel = int.Parse(spLevelForSqlServer2016);
                                                }
                                            }

                                            // Removes every "$", so "MSSQL$ABC" becomes
                                            // "MSSQLABC". The SqlInstanceName filter is assembled
                                            // from fixed leading text, this name, "$", the name
                                            // with either every "%" or the first occurrence of the
                                            // marker text removed, and fixed trailing text.
                                            var instanceWithoutSlash = clusterInstance.Replace(@"$", string.Empty);
                                            var database = instanceWithoutSlash.Contains("%")
                                                ? "PREFIX" + instanceWithoutSlash.Replace(@"%", string.Empty) + "$" + instanceWithoutSlash.Replace(@"%", string.Empty) + "SUFFIX"
                                                : "PREFIX" + instanceWithoutSlash + "$" + StringHelpers.ReplaceFirstOccurrence(instanceWithoutSlash, "MARKER", string.Empty) + "SUFFIX";
                                            // The WOW64 flag selects the 32-bit or 64-bit WMI view
                                            // for the database query. Note that this query uses
                                            // the original scope, not the per-service namespace.
                                            var isWmi64 = sqlServer.IsWow64 == 1;

                                            Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Getting the databases attached to the SQL Server instance");

                                            {
                                                // The enclosing braces limit this using declaration,
                                                // so the database collection is disposed at the end
                                                // of the block, before the instance is added to the
                                                // result.
                                                using var databasesDetails = WmiUtils.GetForwardOnlyObjectCollection($"SELECT * FROM SqlDatabase WHERE SqlInstanceName = '{database}'", scope, isWmi64);
                                                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Querying the SQL Server databases");
                                                foreach (Dictionary<string, object> dataBase in WmiUtils.ManagementObjectToDictionary(databasesDetails))
                                                {
                                                    Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Database " + (string)dataBase["Name"] + " found");
                                                    var sqlDatabase = new SqlServerDatabase
                                                    {
                                                        Name = (string)dataBase["Name"],
                                                        DataFilesSizeKb = (int)(ulong)dataBase["DataFilesSizeKB"],
                                                        LogFilesSizeKb = (int)(ulong)dataBase["LogFilesSizeKB"],
                                                        LogFilesUsedSizeKb = (int)(ulong)dataBase["LogFilesUsedSizeKB"]
                                                    };
                                                    sqlServer.Databases.Add(sqlDatabase);
                                                }
                                            }

                                            // Adding happens only after every step succeeds, so a
                                            // failing instance leaves no partial entry in
                                            // sqlServers.
                                            sqlServers.Add(sqlServer);
                                        }
                                        catch (Exception e)
                                        {
                                            // A per-instance failure is logged and the loop moves
                                            // on to the next clustered instance.
                                            Logging.DBG("ScanSqlServers error: " + e.Message + "\n " + e.StackTrace);
                                        }
                                }

                                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Processing clustered SQL Server instances finished");
                            }
                            catch (Exception e)
                            {
                                // A failure anywhere in one engine service skips its remaining
                                // instances. The finally block still disposes that service's WMI
                                // object.
                                Logging.DBG("ScanSqlServerError: " + e.Message + "\n" + e.StackTrace);
                            }
                            finally
                            {
                                obj.Dispose();
                            }
                        }

                        Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, "Scanning SQL servers finished");
                    }
                }
            }
            catch (Exception e)
            {
                // An error before or during the outer query is logged as missing WMI access, and
                // the servers collected so far are still returned.
                Logging.LogSection(LogSection.SqlServer, LogLevel.Debug, e, $"No WMI access. Namespace: {scope.Path} username:{connectionOptions.Username}");
            }

            return sqlServers;
        }

        /// <summary>
        /// Handles instances described only by registry text in root\WMI\MsSql2005. Every error is
        /// ignored at the level of the whole scan, one server or one database, so the method
        /// returns an empty or partial list instead of throwing.
        /// </summary>
        public List<SqlServer> ScanSqlServer2000(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var sqlServers = new List<SqlServer>();
            try
            {
                var namespaceScope = WmiUtils.GetScope(@"root\WMI\MsSql2005", scope, connectionOptions, false);
                var sqlBinPath = WmiUtils.GetForwardOnlyObjectCollection("SELECT Name,PropertyStrValue FROM MsSqlServer_ServerRegistry WHERE PropertyName = 'sqlbinroot'", namespaceScope);
                using (sqlBinPath)
                {
                    if (sqlBinPath != null)
                        foreach (var obj in sqlBinPath)
                            try
                            {
                                var sqlServer = new SqlServer();
                                sqlServer.ServiceName = obj["name"].ToString();
                                // The first line of PropertyStrValue holds the display name and
                                // version, separated by "-". The fourth line holds the edition and
                                // service pack. Fewer than four lines makes the SkuName step throw
                                // and drops the server.
                                var versionInfo = obj["PropertyStrValue"].ToString().Split('\n');
                                var version = versionInfo[0].Split('-');
                                sqlServer.DisplayVersion = version[0].Trim();
                                // Text from "(" onward is cut off, so "A - 1.2 (x)" gives
                                // DisplayVersion "A" and Version "1.2".
                                sqlServer.Version = version[1].Contains("(") ? version[1].Remove(version[1].IndexOf('(')).Trim() : version[1].Trim();
                                int spLevel;
                                try
                                {
                                    var spString = versionInfo[3];
                                    // Skips the 12 characters of "Service Pack" and reads up to
                                    // ")". For example "X (Service Pack 4)" gives " 4)", then "
                                    // 4", then 4. Any parse failure sets the level to 0.
                                    var leftSpString = spString.Substring(spString.IndexOf("Service Pack", StringComparison.Ordinal) + 12);
                                    spLevel = int.Parse(leftSpString.Remove(leftSpString.IndexOf(')')).Trim());
                                }
                                catch
                                {
                                    spLevel = 0;
                                }

                                sqlServer.SpLevel = spLevel;
                                // The edition is the fourth line up to "(", so "X (Service Pack
                                // 4)" gives "X". A line without "(" throws and drops this server.
                                sqlServer.SkuName = versionInfo[3].Remove(versionInfo[3].IndexOf('(')).Trim();

                                //get the databases:
                                using var databases = WmiUtils.GetForwardOnlyObjectCollection("SELECT name,size FROM SysDatabases", namespaceScope);
                                foreach (var dataBase in databases)
                                {
                                    try
                                    {
                                        var sqlDatabase = new SqlServerDatabase
                                        {
                                            Name = dataBase["name"].ToString(),
                                            DataFilesSizeKb = int.Parse(dataBase["size"].ToString()) * 1024
                                        };
                                        sqlServer.Databases.Add(sqlDatabase);
                                    }
                                    catch
                                    {
                                        // ignored
                                    }
                                }

                                sqlServers.Add(sqlServer);
                            }
                            catch
                            {
                                // ignored
                            }
                }
            }
            catch
            {
                // ignored
            }

            return sqlServers;
        }

        /// <summary>
        /// Servers from ScanSqlServers come first, then those from ScanSqlServer2000. Both methods
        /// catch their own errors, so this outer catch only logs anything that still escapes.
        /// </summary>
        public List<SqlServer> ScanSqlServerInfo(ManagementScope scope, ConnectionOptions connectionOptions)
        {
            var sqlServers = new List<SqlServer>();
            try
            {
                sqlServers.AddRange(ScanSqlServers(scope, connectionOptions));
                sqlServers.AddRange(ScanSqlServer2000(scope, connectionOptions));
            }
            catch (Exception e)
            {
                Logging.DBG(e, "SQLscan error: ");
            }

            return sqlServers;
        }
    }
}
