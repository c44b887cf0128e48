/*
 * Collects SQL Server details from a Windows host over WMI and returns them as domain objects:
 * instances, their services, databases, authentication mode and cluster membership.
 * ScanSqlServerInfo runs two discovery paths in order. ScanSqlServers starts from Win32_Service
 * entries, opens each service's SQL Server WMI namespace and builds servers from associated
 * services and their settings. ScanSqlServer2000 parses OLE DB provider rows instead. Each WMI
 * namespace is opened through a ManagementScopeDisposer whose Error flag is checked before any
 * query, and most failures are logged and skipped so a partial list is still returned.
 */
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Domain.SQL_Server;
using Ralvorix.Service.Domain.SQL_Server.Enums;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Sql;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.Wmi;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Management.Automation;

namespace Ralvorix.Scanning.Windows.Wmi
{
  /// <summary>
  /// Holds no state, so one instance can serve any number of scopes; every method receives the
  /// caller's scope and connection options and opens its own namespace from them.
  /// </summary>
  public class WmiSqlServerManager : IWmiSqlServerManager
  {
    public WmiSqlServerManager()
    {
    }

    /// <summary>
    /// Reads the first MSCluster_Cluster row for the name and attaches the nodes from
    /// GetSqlClusterNodes, which opens its own scope. Nodes are fetched before the cluster row is
    /// checked, so a host without a cluster row still runs the node query before null is returned.
    /// </summary>
    public SqlServerCluster GetSqlCluster(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      using (ManagementScopeDisposer scopeDisposer = new ManagementScopeDisposer(StringUtils.GetRootCimV2Path(), scope, connectionOptions, true, false))
      {
        if (scopeDisposer.Error)
          return null;
        // FirstOrDefault yields null when the query returns no rows; that null case is handled
        // below by returning null rather than an empty cluster.
        WmiResultDictionary clusterResult = WmiUtils.GetForwardOnlyObjectCollection("select * from MSCluster_Cluster", scopeDisposer.Scope, false, null, null).FirstOrDefault<WmiResultDictionary>();
        List<SqlServerClusterNode> clusterNodes = this.GetSqlClusterNodes(scopeDisposer.Scope, connectionOptions);
        if (clusterResult != null)
          return new SqlServerCluster()
          {
            Name = clusterResult["Name"].ToString(),
            ClusterNodes = clusterNodes
          };
        return null;
      }
    }

    /// <summary>
    /// Returns an empty list when the namespace cannot be opened, but null when the node query
    /// itself returns null, so callers may receive either one.
    /// </summary>
    public List<SqlServerClusterNode> GetSqlClusterNodes(
      ManagementScope scope,
      ConnectionOptions connectionOptions)
    {
      List<SqlServerClusterNode> serverClusterNodeList = new List<SqlServerClusterNode>();
      using (ManagementScopeDisposer scopeDisposer = new ManagementScopeDisposer(StringUtils.GetRootCimV2Path(), scope, connectionOptions, true, false))
      {
        if (scopeDisposer.Error)
          return serverClusterNodeList;
        List<WmiResultDictionary> objectCollection = WmiUtils.GetForwardOnlyObjectCollection("select * from MSCluster_Node", scopeDisposer.Scope, false, null, null);
        if (objectCollection == null)
          return null;
        // One node per MSCluster_Node row, named by its Name property; a row whose Name is null
        // throws from ToString.
        foreach (WmiResultDictionary resultsCollection in objectCollection)
          serverClusterNodeList.Add(new SqlServerClusterNode()
          {
            Name = resultsCollection["Name"].ToString()
          });
        return serverClusterNodeList;
      }
    }

    /// <summary>
    /// Picks the registry path that holds the instance key and reads its LoginMode through WMI
    /// registry calls.
    /// </summary>
    public SqlAuthenticationMode GetSqlAuthenticationMode(
      string instanceId,
      ManagementScope scope,
      ConnectionOptions connectionOptions)
    {
      // Any exception, such as a LoginMode that is not numeric, is logged and answered with
      // WindowsAuth, so this method never throws. Convert.ToUInt32 turns a null value into 0, so a
      // missing LoginMode also yields WindowsAuth.
      try
      {
        string[] strArray = new string[2]
        {
          "SOFTWARE\\WOW6432Node\\Microsoft\\Microsoft SQL Server",
          "SOFTWARE\\Microsoft\\Microsoft SQL Server"
        };
        string path = null;
        foreach (string str in strArray)
        {
          if (WmiUtils.GetRegistryKeysWithWmi(str + "\\" + instanceId + "\\MSSQLServer", scope, connectionOptions, RegHive.HKEY_LOCAL_MACHINE, false) != null)
          {
            path = str;
            break;
          }
        }
        // The first hive path holding the instance key wins, the WOW6432Node path before the native one; if
        // neither exists, path stays null and the key becomes "\<instanceId>\MSSQLServer". A
        // LoginMode of 0 maps to Windows-only authentication, and any other value maps to mixed
        // mode.
        return Convert.ToUInt32(WmiUtils.GetRegistryValueWithWmi(path + "\\" + instanceId + "\\MSSQLServer", "LoginMode", scope, connectionOptions, RegHive.HKEY_LOCAL_MACHINE, false)) == 0U ? SqlAuthenticationMode.WindowsAuth : SqlAuthenticationMode.WindowsAndSqlAuth;
      }
      catch (Exception ex)
      {
        Logger.Warn("Error getting Sql Authentication Mode, WMI failure: " + ex.Message);
        return SqlAuthenticationMode.WindowsAuth;
      }
    }

    /// <summary>
    /// Opens root\Microsoft\SqlServer\&lt;_namespace&gt; and reads the ServerSettingsGeneralFlag
    /// rows for one service into a name-to-value map. It returns an empty map when that namespace
    /// cannot be opened. Parse errors are not caught here and reach the caller.
    /// </summary>
    public Dictionary<string, string> GetAdvancedSqlServiceData(
      string _namespace,
      string serviceName,
      ManagementScope scope,
      ConnectionOptions connectionOptions)
    {
      Dictionary<string, string> dictionary = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
      using (ManagementScopeDisposer scopeDisposer = new ManagementScopeDisposer("root\\Microsoft\\SqlServer\\" + _namespace, scope, connectionOptions, true, false))
      {
        if (scopeDisposer.Error)
          return dictionary;
        // serviceName passes through EscapeWqlString before it is placed between the quotes of the
        // WQL filter.
        foreach (WmiResultDictionary resultsCollection in WmiUtils.GetForwardOnlyObjectCollection("Select PropertyName, SDDLName, AdvToString, SecurityMask from ServerSettingsGeneralFlag where ServiceName = '" + WmiUtils.EscapeWqlString(serviceName) + "'", scopeDisposer.Scope, false, null, null))
        {
          // SecurityMask chooses the column: a non-zero mask takes AdvToString, a zero mask takes
          // SDDLName. For example, mask "0" stores the SDDLName text. A mask that is not an
          // integer throws.
          string str = int.Parse(resultsCollection["SecurityMask"].ToString()) != 0 ? resultsCollection["AdvToString"].ToString() : resultsCollection["SDDLName"].ToString();
          // The key is the setting's PropertyName; the dictionary is case-insensitive, so keys
          // such as "InstanceID" match regardless of case.
          string key = resultsCollection["PropertyName"].ToString();
          // The indexer assignment lets a later row with the same PropertyName overwrite an
          // earlier one instead of throwing.
          dictionary[key] = str;
        }
        return dictionary;
      }
    }

    /// <summary>
    /// Builds SqlServer entries by walking each matching Win32_Service, its SQL Server WMI
    /// namespace and the services associated with it. Errors are caught at three levels: per
    /// server, per discovered service, and for the whole scan. What was gathered before an error is
    /// still returned.
    /// </summary>
    public List<SqlServer> ScanSqlServers(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, string.Format("START ScanSqlServers for Scope: '{0}' with ConnectionOptions.Username '{1}' (Windows WMI sql server scan)", scope.Path, connectionOptions.Username));
      List<SqlServer> sqlServerList = new List<SqlServer>();
      try
      {
        Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "get registry HKLM OpenSubKey 'SOFTWARE\\Microsoft\\Microsoft SQL Server', instanceId strings");
        using (ManagementScopeDisposer scopeDisposer = new ManagementScopeDisposer("root\\cimv2", scope, connectionOptions, false, false))
        {
          if (scopeDisposer.Error)
            return sqlServerList;
          Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "get services information");
          // The LIKE filters select services whose names start with MSSQL, SQLAgent or
          // ReportServer. Each match is treated as a namespace name in the loop below.
          List<WmiResultDictionary> objectCollection = WmiUtils.GetForwardOnlyObjectCollection("select * from Win32_Service where NAME like \"MSSQL%\" or NAME like \"SQLAgent%\" or NAME like \"ReportServer%\"", scopeDisposer.Scope, false, null, "root\\cimv2");
          Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "??? loop through sql services ???");
          if (objectCollection != null)
          {
            Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "create list sql servers");
            foreach (WmiResultDictionary resultsCollection in objectCollection)
            {
              try
              {
                string serviceName = resultsCollection["Name"].ToString();
                Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "sqlservice name: '" + serviceName);
                Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "create seperate scope");
                // Each discovered service name selects its own namespace under
                // root\Microsoft\SqlServer. When that namespace cannot be opened, the service is
                // skipped.
                using (ManagementScopeDisposer scopeDisposer1 = new ManagementScopeDisposer("root\\Microsoft\\SqlServer\\" + serviceName, scope, connectionOptions, false, true))
                {
                  if (scopeDisposer1.Error)
                    continue;
                  List<SqlServerService> sqlServerServiceList = new List<SqlServerService>();
                  List<string> stringList = new List<string>();
                  Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "## get associated services ##");
                  // The associated Win32_Service rows feed two lists: service records for any row
                  // with settings data, and candidate server names for rows whose SERVICE_TYPE is
                  // 1.
                  List<WmiResultDictionary> objectCollection1 = WmiUtils.GetForwardOnlyObjectCollection("Associators of {Win32_Service} where ResultClass = Win32_Service", scopeDisposer1.Scope, true, null, null);
                  Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "foreach c_serviceCollection.");
                  foreach (WmiResultDictionary resultsCollection1 in objectCollection1)
                  {
                    string relatedServiceName = resultsCollection1["Name"].ToString();
                    Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "         thisService = " + serviceName + " : relatedService = " + relatedServiceName);
                    // The settings are read in the outer service's namespace, filtered by the
                    // related service's name.
                    Dictionary<string, string> serviceData = this.GetAdvancedSqlServiceData(serviceName, relatedServiceName, scope, connectionOptions);
                    Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, string.Format("             Count = '{0}'", serviceData.Count));
                    // A related service becomes a SqlServerService only if it has settings rows.
                    // Its InstanceId indexes "InstanceID" directly, so a missing key throws and
                    // the catch below abandons this whole discovered service.
                    if (serviceData.Count > 0)
                    {
                      Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "             add SqlServerService '" + relatedServiceName + "' to list");
                      SqlServerService sqlServerService = new SqlServerService()
                      {
                        Name = relatedServiceName,
                        StartupType = new ServiceStartupType?((ServiceStartupType) int.Parse(resultsCollection1["StartMode"].ToString())),
                        State = new ServiceState?((ServiceState) int.Parse(resultsCollection1["State"].ToString())),
                        InstanceId = serviceData["InstanceID"]
                      };
                      sqlServerServiceList.Add(sqlServerService);
                    }
                    if (resultsCollection1.Get<uint>("SERVICE_TYPE") == 1U)
                    {
                      Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "             relatedService '" + relatedServiceName + "' RequireRegistryUpdate and Adding relatedService to listFalse");
                      stringList.Add(relatedServiceName);
                    }
                  }
                  Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "             # Check logging cors");
                  Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, string.Format("             Count = '{0}'", stringList.Count));
                  Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "             ## loop thru services whose registry needs updating ##");
                  // Each candidate name becomes at most one SqlServer for the whole scan, even
                  // when several outer services list it.
                  foreach (string relatedServiceName in stringList)
                  {
                    SqlServer newSqlServer = new SqlServer();
                    // This duplicate check compares ServiceName with ==, so names differing only
                    // in case are kept as separate servers.
                    if (!sqlServerList.Any(sp => sp.ServiceName == relatedServiceName))
                    {
                      try
                      {
                        newSqlServer.ServiceName = relatedServiceName;
                        Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "         thisService = " + serviceName + " : relatedService = " + relatedServiceName);
                        // The settings map is fetched again here for the same service pair and
                        // supplies every field below; missing keys become null through
                        // GetValueOrNull.
                        Dictionary<string, string> serviceData = this.GetAdvancedSqlServiceData(serviceName, relatedServiceName, scope, connectionOptions);
                        Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "create new SqlServer (Domain)");
                        newSqlServer.Version = SimpleUtils.GetValueOrNull<string>(serviceData, "ProductVersion");
                        newSqlServer.DataPath = SimpleUtils.GetValueOrNull<string>(serviceData, "SQLDataRoot");
                        int? servicePackLevel;
                        // A present but non-numeric SPLEVEL, Language, WOW64 or IsClustered value
                        // throws from int.Parse, and the catch below drops this server only.
                        if (SimpleUtils.GetValueOrNull<string>(serviceData, "SPLEVEL") != null)
                          servicePackLevel = int.Parse(SimpleUtils.GetValueOrNull<string>(serviceData, "SPLEVEL"));
                        else
                          servicePackLevel = null;
                        newSqlServer.SpLevel = servicePackLevel;
                        newSqlServer.InstallPath = SimpleUtils.GetValueOrNull<string>(serviceData, "InstallPath");
                        int? language;
                        if (SimpleUtils.GetValueOrNull<string>(serviceData, "Language") != null)
                          language = int.Parse(SimpleUtils.GetValueOrNull<string>(serviceData, "Language"));
                        else
                          language = null;
                        newSqlServer.Language = language;
                        newSqlServer.FileVersion = SimpleUtils.GetValueOrNull<string>(serviceData, "FileVersion");
                        newSqlServer.SkuName = SimpleUtils.GetValueOrNull<string>(serviceData, "SKUNAME");
                        // This block reads the separate WOW64 property.
                        int? wow64Value;
                        if (SimpleUtils.GetValueOrNull<string>(serviceData, "WOW64") != null)
                          wow64Value = int.Parse(SimpleUtils.GetValueOrNull<string>(serviceData, "WOW64"));
                        else
                          wow64Value = null;
                        newSqlServer.IsWow64 = wow64Value;
                        // IsClustered is true only when the value parses to exactly 1; absent or
                        // any other number gives false.
                        newSqlServer.IsClustered = SimpleUtils.GetValueOrNull<string>(serviceData, "IsClustered") != null && int.Parse(SimpleUtils.GetValueOrNull<string>(serviceData, "IsClustered")) == 1;
                        newSqlServer.InstanceId = SimpleUtils.GetValueOrNull<string>(serviceData, "InstanceID");
                        newSqlServer.InstanceName = SimpleUtils.GetValueOrNull<string>(serviceData, "InstanceName");
                        // Services are matched to this server case-insensitively by name, unlike
                        // the case-sensitive duplicate check above.
                        newSqlServer.Services = sqlServerServiceList.Where(x => x.Name.Equals(newSqlServer.ServiceName, StringComparison.OrdinalIgnoreCase)).ToList();
                        Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "SqlAuthenticationMode");
                        // The authentication lookup runs against the caller's original scope using
                        // the instance id read above, which may be null.
                        newSqlServer.SqlAuthenticationMode = this.GetSqlAuthenticationMode(newSqlServer.InstanceId, scope, connectionOptions);
                        // GetSqlServerVersion maps the raw version string; when it returns null,
                        // "Unknown" is stored.
                        newSqlServer.DisplayVersion = SqlUtils.GetSqlServerVersion(newSqlServer.Version) ?? "Unknown";
                        // Cluster details are fetched only for clustered instances. Cluster can
                        // still be null when no cluster row is found.
                        if (newSqlServer.IsClustered)
                        {
                          Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "      entry: IsClustered Get Cluster");
                          SqlServerCluster sqlCluster = this.GetSqlCluster(scope, connectionOptions);
                          newSqlServer.Cluster = sqlCluster;
                        }
                        // A service pack level is derived from the version only when SPLEVEL was
                        // present and equal to 0. An absent SPLEVEL stays null, and an empty or
                        // null result from GenerateSpLevelForSqlServer2016 leaves the 0 in place.
                        int? spLevel = newSqlServer.SpLevel;
                        if (spLevel.HasValue)
                        {
                          spLevel = newSqlServer.SpLevel;
                          if (spLevel.GetValueOrDefault() == 0 && spLevel.HasValue)
                          {
                            string spLevelForSqlServer2016 = SqlUtils.GenerateSpLevelForSqlServer2016(newSqlServer.Version);
                            if (!string.IsNullOrEmpty(spLevelForSqlServer2016))
                              newSqlServer.SpLevel = int.Parse(spLevelForSqlServer2016);
                          }
                        }
                        string serviceNameWithoutDollar = relatedServiceName.Replace("$", string.Empty);
                        // The namespace is built from the related service name with "$" removed.
                        // With a backslash, the name has its backslashes removed and appears on
                        // both sides of "$": "HOST\INST" becomes
                        // "MSSQLHOSTINST$HOSTINST\ComputerManagement". Without one, the right side
                        // comes from ReplaceFirstOccurrence with "MSSQLSERVER".
                        string ns = serviceNameWithoutDollar.Contains('\\') ? "MSSQL" + serviceNameWithoutDollar.Replace("\\", string.Empty) + "$" + serviceNameWithoutDollar.Replace("\\", string.Empty) + "\\ComputerManagement" : "MSSQL" + serviceNameWithoutDollar + "$" + StringHelpers.ReplaceFirstOccurrence(serviceNameWithoutDollar, "MSSQLSERVER", string.Empty) + "\\ComputerManagement";
                        // IsWow64 is filled from the WOW64 value, so this flag is true only
                        // when that value parses to 1.
                        bool isWow64 = newSqlServer.IsWow64.GetValueOrDefault() == 1;
                        Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "get logfilesize");
                        // The query runs on the caller's scope with the namespace written into the
                        // class path, and the WOW64 flag is passed as the third argument.
                        List<WmiResultDictionary> objectCollection2 = WmiUtils.GetForwardOnlyObjectCollection("select * from " + ns + ".SqlLogInfo", scope, isWow64, null, null);
                        Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "loop through results");
                        foreach (WmiResultDictionary resultsCollection2 in objectCollection2)
                        {
                          Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "           add databasename: " + (string) resultsCollection2["Name"] + "' to list");
                          SqlServerDatabase sqlServerDatabase1 = new SqlServerDatabase();
                          sqlServerDatabase1.Name = (string) resultsCollection2["Name"];
                          // DataFilesSizeKb takes the data files size, null when the row has none;
                          // the log sizes come next. Values above long.MaxValue wrap negative in
                          // these unchecked casts.
                          sqlServerDatabase1.DataFilesSizeKb = (long?) resultsCollection2.Get<ulong?>("DataFilesSizeKB");
                          ulong? logFileSize = resultsCollection2.Get<ulong?>("LogFileTotalSize");
                          sqlServerDatabase1.LogFilesSizeKb = (long?) logFileSize;
                          logFileSize = resultsCollection2.Get<ulong?>("LogFileUsedSize");
                          sqlServerDatabase1.LogFilesUsedSizeKb = (long?) logFileSize;
                          newSqlServer.Databases.Add(sqlServerDatabase1);
                        }
                        // A server is added only after every step above succeeded, so a failure
                        // anywhere leaves no partial entry.
                        sqlServerList.Add(newSqlServer);
                      }
                      catch (Exception ex)
                      {
                        // The log entry keeps the stack trace, and the loop moves on to the next
                        // candidate name.
                        Logger.Error("Error scanning sql server element: " + ex.Message + Environment.NewLine + ex.StackTrace);
                      }
                    }
                  }
                  Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "### END of services whose registry needs updating ###");
                }
              }
              catch (Exception ex)
              {
                // A failure here abandons every remaining candidate of this discovered service,
                // including ones not yet processed.
                Logger.Error("Error scanning sql instance entry: " + ex.Message + Environment.NewLine + ex.StackTrace);
              }
            }
            Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "foreach existingSqlSevice END");
          }
          else
            Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "ManagementException WMI Win32_Service information, WmiException! ");
        }
      }
      catch (Exception ex)
      {
        // Failures outside the per-service loop end the scan, but servers already added are still
        // returned below.
        Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, ex, string.Format("ScanSqlServers error Scope path username '{0}' '{1}'", scope.Path, connectionOptions.Username));
      }
      return sqlServerList;
    }

    /// <summary>
    /// Builds servers from sqloledb OLE DB provider rows by parsing their multi-line Version text.
    /// Each failing provider or database row is skipped without logging, and any other failure
    /// returns the list as gathered so far.
    /// </summary>
    public List<SqlServer> ScanSqlServer2000(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      List<SqlServer> sqlServerList = new List<SqlServer>();
      try
      {
        Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "Check 'Select Name,InstallPath,Version,SP from win32_OLEDBServiceProvider where ProviderName = \"sqloledb\"'");
        using (ManagementScopeDisposer scopeDisposer = new ManagementScopeDisposer(StringUtils.GetHkeyLocalMachinePath(), scope, connectionOptions, false, false))
        {
          if (scopeDisposer.Error)
            return sqlServerList;
          Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "get services information");
          List<WmiResultDictionary> objectCollection = WmiUtils.GetForwardOnlyObjectCollection("Select Name, Version, SP from win32_OLEDBServiceProvider where ProviderName = \"sqloledb\"", scopeDisposer.Scope, false, null, StringUtils.GetHkeyLocalMachinePath());
          Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "??? loop through sql services ???");
          if (objectCollection != null)
          {
            foreach (WmiResultDictionary resultsCollection1 in objectCollection)
            {
              try
              {
                SqlServer sqlServer = new SqlServer();
                sqlServer.ServiceName = resultsCollection1["Name"].ToString();
                // Version is split into lines. The first line holds "<display> - <version>", and
                // the fourth line holds the SKU followed by a parenthesised part. A provider with
                // fewer than four lines or no "-" throws and is skipped.
                string[] strArray1 = resultsCollection1["Version"].ToString().Split(new char[1]
                {
                  '\n'
                });
                string[] strArray2 = strArray1[0].Split('-');
                sqlServer.DisplayVersion = strArray2[0].Trim();
                // The version keeps only the text before any "(": "X - 8.00.194 (Intel)" gives
                // DisplayVersion "X" and Version "8.00.194".
                sqlServer.Version = !strArray2[1].Contains("(") ? strArray2[1].Trim() : strArray2[1].Remove(strArray2[1].IndexOf('(')).Trim();
                int spLevel;
                try
                {
                  string str = strArray1[3];
                  // The level starts 12 characters past the start of "Foundation", which skips
                  // that word plus two more characters. It ends at the next ")". Any failure along
                  // the way yields level 0.
                  string s = str.Substring(str.IndexOf("Foundation") + 12);
                  spLevel = int.Parse(s.Remove(s.IndexOf(')')).Trim());
                }
                catch
                {
                  spLevel = 0;
                }
                sqlServer.SpLevel = spLevel;
                // The SKU is the fourth line's text before its first "("; a line without "("
                // throws and drops this provider.
                sqlServer.SkuName = strArray1[3].Remove(strArray1[3].IndexOf('(')).Trim();
                // The data source query has no provider filter, so every server built here
                // receives the same full set of databases.
                foreach (WmiResultDictionary resultsCollection2 in WmiUtils.GetForwardOnlyObjectCollection("Select Name, Size from win32_OLEDBDataSource", scopeDisposer.Scope, false, null, null))
                {
                  try
                  {
                    // Size is multiplied by 1024 before being stored as kilobytes, so a Size of 5
                    // becomes 5120; a non-numeric Size skips only that database.
                    SqlServerDatabase serverDatabase = new SqlServerDatabase()
                    {
                      Name = resultsCollection2["Name"].ToString(),
                      DataFilesSizeKb = long.Parse(resultsCollection2["Size"].ToString()) * 1024L
                    };
                    sqlServer.Databases.Add(serverDatabase);
                  }
                  catch
                  {
                  }
                }
                sqlServerList.Add(sqlServer);
              }
              catch
              {
              }
            }
          }
          else
          {
            Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, "ManagementException WMI Win32_Service information, WmiException! ");
            return sqlServerList;
          }
        }
      }
      catch
      {
      }
      return sqlServerList;
    }

    /// <summary>
    /// Concatenates the service-based scan and the OLE DB provider scan in that order. Servers
    /// found by both paths are not merged and appear twice.
    /// </summary>
    public List<SqlServer> ScanSqlServerInfo(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      List<SqlServer> sqlServerList = new List<SqlServer>();
      try
      {
        sqlServerList.AddRange(this.ScanSqlServers(scope, connectionOptions));
        sqlServerList.AddRange(this.ScanSqlServer2000(scope, connectionOptions));
      }
      catch (Exception ex)
      {
        Logger.Error("Error scanning sql server", ex);
      }
      return sqlServerList;
    }

    /// <summary>
    /// A lighter pass over the same services as ScanSqlServers. It returns only a service name and
    /// version for each distinct SQL Server executable found among the associated services,
    /// ignoring case.
    /// </summary>
    public List<SqlServer> GetSqlServerVersions(ManagementScope scope, ConnectionOptions connectionOptions)
    {
      List<SqlServer> sqlServerList = new List<SqlServer>();
      try
      {
        using (ManagementScopeDisposer scopeDisposer = new ManagementScopeDisposer("root\\cimv2", scope, connectionOptions, false, false))
        {
          if (scopeDisposer.Error)
            return sqlServerList;
          List<WmiResultDictionary> objectCollection = WmiUtils.GetForwardOnlyObjectCollection("select * from Win32_Service where NAME like \"MSSQL%\" or NAME like \"SQLAgent%\" or NAME like \"ReportServer%\"", scopeDisposer.Scope, false, null, "root\\cimv2");
          HashSet<string> hashSet = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);
          foreach (WmiResultDictionary resultsCollection1 in objectCollection)
          {
            try
            {
              // The null-conditional ToString and the empty check skip rows without a Name before
              // a namespace is built from it.
              string serviceName1 = resultsCollection1["Name"]?.ToString();
              if (!string.IsNullOrEmpty(serviceName1))
              {
                using (ManagementScopeDisposer scopeDisposer1 = new ManagementScopeDisposer("root\\Microsoft\\SqlServer\\" + serviceName1, scope, connectionOptions, false, true))
                {
                  if (!scopeDisposer1.Error)
                  {
                    foreach (WmiResultDictionary resultsCollection2 in WmiUtils.GetForwardOnlyObjectCollection("Associators of {Win32_Service} where ResultClass = Win32_Service ", scopeDisposer1.Scope, true, null, null))
                    {
                      string serviceName2 = resultsCollection2["Name"]?.ToString();
                      string version = resultsCollection2["SDDLName"]?.ToString();
                      // The version is taken from each associated row's SDDLName. hashSet.Add
                      // comes last in the condition, so only rows that pass every other check are
                      // recorded, and a repeated name is dropped.
                      if (!string.IsNullOrEmpty(serviceName2) && !string.IsNullOrEmpty(version) && WmiSqlServerManager.IsSqlServerExecutable(serviceName2) && hashSet.Add(serviceName2))
                        sqlServerList.Add(new SqlServer()
                        {
                          ServiceName = serviceName2,
                          Version = version.Trim()
                        });
                    }
                  }
                }
              }
            }
            catch (Exception ex)
            {
              // A failing service entry is logged and skipped; the other entries are still
              // processed.
              Logger.LogSection(LogSection.LocalIpPart3, LogLevel.AllWinrmScanning, ex, "GetSqlServerVersions: Skipping service entry due to error");
            }
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Error("Error getting SQL Server versions", ex);
      }
      return sqlServerList;
    }

    /// <summary>
    /// Matches "sqlservr.exe" exactly, ignoring case, or any name starting with "Microsoft SQL
    /// Server " including the trailing space. "Microsoft SQL Server 2019" matches; a bare
    /// "Microsoft SQL Server" does not. A null name throws from StartsWith, which is why the caller
    /// rejects empty names first.
    /// </summary>
    private static bool IsSqlServerExecutable(string sn)
    {
      if (string.Equals(sn, "sqlservr.exe", StringComparison.OrdinalIgnoreCase))
        return true;
      return sn.StartsWith("Microsoft SQL Server ", StringComparison.OrdinalIgnoreCase);
    }
  }
}
