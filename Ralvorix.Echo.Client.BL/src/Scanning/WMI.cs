/*
 * Collects inventory data from WMI on the local machine and turns it into model objects or string
 * key/value rows: SQL Server instances with their databases, share permissions, USB devices, local
 * group memberships, and the results of any query a caller passes in. Most routines build a
 * ManagementObjectSearcher with similar options (return immediately, forward-only, long timeout,
 * MS_409 locale) and send many failures to HandleWmiError, which stays silent for missing
 * namespaces and classes. GetSQLServerDatabases first fills lists of keyed dictionaries from two
 * WMI providers and only at the end projects them into SqlServerInfo objects, joining databases to
 * instances by service name. GetWMI is the general path: it turns every property into a string
 * according to the property name and section, then lets LSFloppyExtra add disk data to FLOPPY
 * rows. The date and object-path parsers are standalone helpers that cut fixed positions or quoted
 * segments out of WMI's text formats.
 */
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Client.Tools;
using Ralvorix.Echo.Client.Tools.Extensions;
using Ralvorix.Echo.Shared.Tools;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Unopinionated;
using Ralvorix.Service.Utilities.Wmi;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;
using System.Management;

namespace Ralvorix.Echo.Client.BL.Scanning
{
    /// <summary>
    /// All members are static, and the only shared state is the version table, which the shown code
    /// only reads; the WMI methods open their own scopes and searchers on each call, so they need
    /// no call order.
    /// </summary>
    internal static class WMI
    {
        /// <summary>
        /// Flattens each object in the collection into a map from property name to value. Arrays
        /// become one joined string through ConvertArray, any property whose name contains "date"
        /// in any case is parsed into a DateTime by WMIDateToDate, strings are trimmed, and other
        /// values are stored as returned. The checks run in that order, so an array-valued property
        /// with "date" in its name is still joined rather than parsed. An exception from any
        /// property drops that whole object; an exception from enumerating the collection returns
        /// the maps gathered so far. Both are passed to HandleWmiError.
        /// </summary>
        private static IEnumerable<Dictionary<string, object>> mocToDict(ManagementObjectCollection moc)
        {
            List<Dictionary<string, object>> returnresult = new List<Dictionary<string, object>>();
            try
            {
                Dictionary<string, object> tmpresult;

                foreach (ManagementObject mObj in moc)
                {

                    try
                    {
                        tmpresult = new Dictionary<string, object>();
                        foreach (var pd in mObj.Properties)
                        {

                            if (mObj[pd.Name] is System.Array)
                            {
                                tmpresult.Add(pd.Name, ConvertArray((Array)mObj[pd.Name]).Trimm());
                            }
                            else if (pd.Name.ToLower().IndexOf("date") != -1)
                            {
                                // The raw value's ToString is handed to WMIDateToDate, so a null
                                // value here throws and the object is skipped by the catch below.
                                tmpresult.Add(pd.Name, WMIDateToDate(mObj[pd.Name].ToString()));
                            }
                            else if (mObj[pd.Name] is string)
                            {
                                tmpresult.Add(pd.Name, mObj[pd.Name].ToString().Trimm());
                            }
                            else
                            {
                                tmpresult.Add(pd.Name, mObj[pd.Name]);
                            }

                        }

                        // The object is disposed only after all of its properties have been read;
                        // when a property throws, this line and the Add are skipped.
                        mObj.Dispose();
                        returnresult.Add(tmpresult);

                    }
                    catch (Exception ex)
                    {
                        HandleWmiError(ex);
                    }
                    

                }

            }
            catch (Exception ex)
            {
                HandleWmiError(ex);
                return returnresult;
            }

            return returnresult;

        }

        /// <summary>
        /// Maps a SQL Server version string to a product label using the first _sqlVersionMapping
        /// key that the version starts with. Example: "15.0.2000.5" matches "15." and gives "SQL
        /// Server 2019"; "10.50.1600.1" matches "10.5" before it reaches "10." and gives "SQL
        /// Server 2008 R2". An empty version gives null, and so does an unmatched version whose
        /// major number is not above the first key's major number.
        /// </summary>
        public static string sqlServerVersion(string version)
        {
            version = version.Trimm();
            string sqlServerVersion = null;
            if (!string.IsNullOrEmpty(version))
            {
                // When nothing matches, FirstOrDefault returns a default pair whose Key is null,
                // and the IsNullOrEmpty check below catches that.
                KeyValuePair<string, string> mapping = _sqlVersionMapping.FirstOrDefault(x => version.StartsWith(x.Key));

                if (!string.IsNullOrEmpty(mapping.Key))
                {
                    sqlServerVersion = $"SQL Server {mapping.Value}";
                }

                else
                {
                    if (int.TryParse(version.Split('.')[0], out int currentMajor) &&
                        currentMajor > int.Parse(_sqlVersionMapping.First().Key.Split('.')[0]))
                    {
                        sqlServerVersion = $"SQL Server {_sqlVersionMapping.First().Value} (or higher)";
                    }
                }
            }
            return sqlServerVersion;
        }

        /// <summary>
        /// Gathers SQL Server instances and their databases from two WMI providers into lists of
        /// dictionaries, then projects each instance dictionary into a SqlServerInfo holding the
        /// databases whose serviceName matches it. The first pass walks the child namespaces of
        /// root\microsoft\sqlserver. The second reads MSSQL_SQLServer and MSSQL_Database under
        /// root\microsoftsqlserver, and its failures are dropped without logging. The second pass
        /// runs even when the first pass found nothing. An error outside the per-instance handlers
        /// is logged and ends the method with whatever had already been added to the result.
        /// </summary>
        public static List<SqlServerInfo> GetSQLServerDatabases()
        {
            List<SqlServerInfo> dbInfoList = new List<SqlServerInfo>();
            ManagementObjectCollection objectCollectionInstance = null;
            // Set when the namespace query throws. It skips the first pass, but the second
            // provider is still tried.
            bool nonamespace = false;

            try
            {
                try
                {

                    ManagementScope scope = new ManagementScope(@"root\microsoft\sqlserver", new ConnectionOptions() { Locale = "MS_409" });
                    // Lists the child namespaces of root\microsoft\sqlserver except ServerEvents
                    // and ReportServer. Each remaining name is appended to that path to form the
                    // scope that is queried for SqlService below.
                    objectCollectionInstance = getObjectCollection("select name from __NAMESPACE where Name != \"ServerEvents\" and Name != \"ReportServer\"", scope);
                }
                catch (Exception ex)
                {
                    HandleWmiError(ex);
                    nonamespace = true;
                }

                // Service names already handled, so the same service is not added twice when it
                // shows up under more than one child namespace.
                ArrayList processedInstances = new ArrayList();

                List<Dictionary<string, object>> instancesInfo = new List<Dictionary<string, object>>();
                List<Dictionary<string, object>> databaseInfos = new List<Dictionary<string, object>>();

                Dictionary<string, object> instanceInfo = null;
                ManagementObjectCollection tmpmog = null;
                ManagementObjectCollection tmpmog2 = null;
                ManagementObjectCollection tmpmog3 = null;
                if (!nonamespace) 
                {
                    foreach (ManagementObject InstanceObject in objectCollectionInstance)
                    {

                        tmpmog = null;
                        try
                        {
                            // A new scope is opened per child namespace; the property query below
                            // reuses this scope, while the database-size query goes to root\cimv2.
                            ManagementScope scope = new ManagementScope(@"root\microsoft\sqlserver\" + InstanceObject["Name"]?.ToString(), new ConnectionOptions() { Locale = "MS_409" });
                            // The sqlservicetype = 1 filter narrows the services to one type. The
                            // servicename of each returned row drives the property and
                            // performance-counter queries below.
                            tmpmog = getObjectCollection("select servicename from SqlService where sqlservicetype = 1", scope);

                            foreach (ManagementObject InstanceInstanceObject in tmpmog)
                            {
                                string serviceName = InstanceInstanceObject["servicename"].ToString();
                                if (!processedInstances.Contains(serviceName))
                                {
                                    tmpmog2 = null;
                                    tmpmog3 = null;
                                    try
                                    {
                                        // The service name is escaped with EscapeWql before it is
                                        // placed inside the double-quoted WQL literal.
                                        tmpmog2 = getObjectCollection("select * from SqlServiceAdvancedProperty where servicename = \"" + EscapeWql(serviceName) + "\"", scope);

                                        instanceInfo = new Dictionary<string, object>();
                                        instanceInfo["serviceName"] = InstanceInstanceObject["servicename"].ToString();

                                        foreach (ManagementObject propertyObject in tmpmog2)
                                        {
                                            string value;
                                            // A propertyValueType of 0 reads the string value
                                            // column, and any other type reads the numeric column.
                                            // Both are stored as strings under the lower-cased
                                            // property name, so a property "Version" lands under
                                            // the key "version".
                                            if (int.Parse(propertyObject["propertyValueType"].ToString()) == 0)
                                            {
                                                value = propertyObject["propertystrvalue"].ToString();
                                            }
                                            else
                                            {
                                                value = propertyObject["propertynumvalue"].ToString();
                                            }
                                            instanceInfo[propertyObject["propertyname"].ToString().ToLower()] = value;
                                        }
                                        // Reads the "version" key filled by the loop above. If the
                                        // provider returned no such property, the lookup throws,
                                        // and the catch below skips this service without marking
                                        // it processed.
                                        instanceInfo["displayVersion"] = sqlServerVersion(instanceInfo["version"].ToString()) ?? "SQL Server (Unknown version)";
                                        instancesInfo.Add(instanceInfo);

                                        string classname;
                                        // The performance-counter class name comes from the
                                        // service name. A named instance such as
                                        // "MSSQL$SQLEXPRESS" loses its "$" and is used twice,
                                        // giving
                                        // "Win32_PerfRawData_MSSQLSQLEXPRESS_MSSQLSQLEXPRESSDatabases".
                                        // A name without "$", such as "MSSQLSERVER", has its first
                                        // "MS" removed only in the second copy, giving
                                        // "Win32_PerfRawData_MSSQLSERVER_SQLSERVERDatabases".
                                        if (InstanceInstanceObject["servicename"].ToString().Contains("$"))
                                        {
                                            classname = "Win32_PerfRawData_" + InstanceInstanceObject["servicename"].ToString().Replace("$", "") + "_" + InstanceInstanceObject["servicename"].ToString().Replace("$", "") + "Databases";
                                        }
                                        else
                                        {
                                            classname = "Win32_PerfRawData_" + InstanceInstanceObject["servicename"]?.ToString() + "_" + ReplaceFirst(InstanceInstanceObject["servicename"].ToString(), "MS", "") + "Databases";
                                        }

                                        // Per-database sizes come from root\cimv2 rather than from
                                        // the SQL namespace, and the _Total aggregate row is left
                                        // out. mocToDict turns each row into a map, which is then
                                        // tagged with the service name for the join at the end.
                                        tmpmog3 = getObjectCollection(@"select dataFilesSizeKb, logFilesSizeKb, logFilesUsedSizeKb, Name from " + classname + " where name != \"_Total\"", new ManagementScope(@"root\cimv2", new ConnectionOptions() { Locale = "MS_409" }));
                                        foreach (Dictionary<string, object> databaseInfo in mocToDict(tmpmog3))
                                        {
                                            databaseInfo["serviceName"] = serviceName;
                                            databaseInfos.Add(databaseInfo);
                                        }

                                        // A service is recorded only after all of its queries
                                        // succeed, so a failure under one namespace lets a later
                                        // namespace try the same service again.
                                        processedInstances.Add(serviceName);
                                    }
                                    catch (Exception ex)
                                    {
                                        HandleWmiError(ex);
                                    }
                                    finally
                                    {
                                        // Both collections are disposed whether the queries
                                        // succeeded or not. They are reset to null before each
                                        // service, so a collection left from the previous service
                                        // is not disposed a second time.
                                        tmpmog2?.Dispose();
                                        tmpmog3?.Dispose();
                                    }


                                }
                                InstanceInstanceObject.Dispose();
                            }

                        }
                        catch (Exception ex)
                        {
                            HandleWmiError(ex);
                        }
                        finally
                        {
                            tmpmog?.Dispose();
                        }
                        // Each namespace object is disposed after its services are handled,
                        // including when the inner block caught an error.
                        InstanceObject.Dispose();

                    }
                }

                try
                {
                    // Second provider: instances come with a free-text VersionString that is
                    // parsed by position below. Any exception in this block, including a missing
                    // namespace, is swallowed without logging.
                    ManagementScope sqlServerScope = new ManagementScope(@"root\microsoftsqlserver", new ConnectionOptions() { Locale = "MS_409" });

                    ManagementObjectCollection objectCollectionInstance2 =
                    getObjectCollection("select Name, VersionString from MSSQL_SQLServer", sqlServerScope);
                    foreach (ManagementBaseObject itareratorHolder in objectCollectionInstance2)
                    {
                        try
                        {
                            Dictionary<string, object> instanceInfo2 = new Dictionary<string, object>();
                            // The instance Name becomes serviceName, the key the final join
                            // compares against the databases' SQLServerName.
                            instanceInfo2["serviceName"] = itareratorHolder["Name"].ToString();

                            // VersionString is split into lines, and the first line is split on
                            // "-" into product text and version. For a first line "Microsoft SQL
                            // Server  2000 - 8.00.194 (Intel X86)", displayVersion becomes
                            // "Microsoft SQL Server  2000" and version becomes "8.00.194", the
                            // text before "(" trimmed.
                            string[] processedVersionStr = itareratorHolder["VersionString"].ToString().Split('\n');
                            string[] processedVersionFirstLine = processedVersionStr[0].Split('-');

                            instanceInfo2["displayVersion"] = processedVersionFirstLine[0].Trimm();
                            instanceInfo2["version"] = processedVersionFirstLine[1].Contains("(") ? processedVersionFirstLine[1].Remove(processedVersionFirstLine[1].IndexOf('(')).Trimm() : processedVersionFirstLine[1].Trimm();

                            int spLevel;
                            try
                            {
                                // Reads the fourth line (index 3). The text after "Service Pack"
                                // (12 characters) up to the next ")" is parsed as a number, so
                                // "...Service Pack 4)" gives 4. Whenever this parsing throws,
                                // spLevel is 0.
                                string spLevelExtracted = processedVersionStr[3];
                                spLevelExtracted = spLevelExtracted.Substring(spLevelExtracted.IndexOf("Service Pack") + 12);
                                spLevelExtracted = spLevelExtracted.Remove(spLevelExtracted.IndexOf(')')).Trimm();
                                spLevel = int.Parse(spLevelExtracted);
                            }
                            catch
                            {
                                spLevel = 0;
                            }
                            // These keys are mixed-case ("spLevel", "skuName") and spLevel is
                            // stored as an int. The final mapping looks keys up case-insensitively
                            // and converts values to strings, so these entries carry into
                            // SqlServerInfo as well.
                            instanceInfo2["spLevel"] = spLevel;

                            // skuName is the fourth line up to its first "(". If that line or the
                            // "(" is missing, this throws, and the empty catch below drops the
                            // whole instance, so nothing from this row is added.
                            instanceInfo2["skuName"] = processedVersionStr[3].Remove(processedVersionStr[3].IndexOf('(')).Trimm();

                            instancesInfo.Add(instanceInfo2);
                        }
                        catch { }
                    }

                    // Database rows from the same provider are tied to instances through
                    // SQLServerName, which the final join compares with each instance's
                    // serviceName.
                    ManagementObjectCollection objectCollectionDatabases2 =
    getObjectCollection("select Name, SQLServerName, Size from MSSQL_Database", sqlServerScope);
                    foreach (ManagementBaseObject itareratorHolder2 in objectCollectionDatabases2)
                    {
                        try
                        {

                            Dictionary<string, object> databaseInfo = new Dictionary<string, object>();

                            // The lower-case keys "name" and "dataFilesSizeKb" still resolve
                            // later, because GetStringValue ignores case.
                            databaseInfo["name"] = itareratorHolder2["name"];
                            databaseInfo["serviceName"] = itareratorHolder2["SQLServerName"];
                            try
                            {
                                // Size is multiplied by 1024 and stored under the key the first
                                // pass uses. A missing or non-integer Size leaves the key absent,
                                // and it becomes a null DataFilesSizeKb later.
                                databaseInfo["dataFilesSizeKb"] = int.Parse(itareratorHolder2["Size"].ToString()) * 1024;
                            }
                            catch { }
                            

                            databaseInfos.Add(databaseInfo);
                        }
                        catch
                        { }
                    }



                }
                catch { }



                // Each instance map is projected into SqlServerInfo. Keys are matched
                // case-insensitively and a missing key gives null.
                foreach (Dictionary<string, object> instanceData in instancesInfo)
                {
                    SqlServerInfo tmpinfo = new SqlServerInfo
                    {
                        DataPath = GetStringValue(instanceData, "datapath"),
                        FileVersion = GetStringValue(instanceData, "fileversion"),
                        InstallPath = GetStringValue(instanceData, "installpath"),
                        isWow64 = GetStringValue(instanceData, "iswow64"),
                        Language = GetStringValue(instanceData, "language"),
                        SkuName = GetStringValue(instanceData, "skuname"),
                        SpLevel = GetStringValue(instanceData, "splevel"),
                        Version = GetStringValue(instanceData, "version"),
                        DisplayVersion = GetStringValue(instanceData, "displayVersion"),
                        ServiceName = GetStringValue(instanceData, "serviceName")
                    };
                    // Every database list is scanned for each instance. An instance collects every
                    // database from either pass whose serviceName equals its own, ignoring case. A
                    // database with no matching instance is not reported.
                    foreach (Dictionary<string, object> databasedata in databaseInfos)
                    {
                        if (instanceData["serviceName"].ToString().ToLowerInvariant() == databasedata["serviceName"].ToString().ToLowerInvariant())
                        {
                            SqlDatbaseInfo instancedb = new SqlDatbaseInfo
                            {
                                DataFilesSizeKb = GetStringValue(databasedata, "DataFilesSizeKB"),
                                LogFilesSizeKb = GetStringValue(databasedata, "LogFilesSizeKB"),
                                LogFilesUsedSizeKb = GetStringValue(databasedata, "LogFilesUsedSizeKB"),
                                Name = GetStringValue(databasedata, "Name"),
                            };
                            tmpinfo.Databases.Add(instancedb);
                        }


                    }

                    // Instances are added in the order they were gathered: first-pass instances
                    // first, then those from the second provider.
                    dbInfoList.Add(tmpinfo);
                }
            }
            catch (Exception ex)
            {
                HandleWmiError(ex);
            }
            finally { objectCollectionInstance?.Dispose(); }
            
            return dbInfoList;
        }

        /// <summary>
        /// Runs a WQL query in the given scope and returns the collection. The searcher is disposed
        /// on return but the collection is not, so callers dispose it, as the callers here do in
        /// their finally blocks. With Rewindable false the collection can be enumerated only once,
        /// and the query waits up to 15 minutes.
        /// </summary>
        public static ManagementObjectCollection getObjectCollection(string querystr, ManagementScope scope)
        {
            ManagementObjectCollection result = null;
            using (ManagementObjectSearcher wmiQuerySearcherInstance = new ManagementObjectSearcher(scope, new ObjectQuery(querystr)))
            {
                wmiQuerySearcherInstance.Options.ReturnImmediately = true;
                wmiQuerySearcherInstance.Options.Rewindable = false;
                wmiQuerySearcherInstance.Options.Timeout = new TimeSpan(0, 15, 0);

                result = wmiQuerySearcherInstance.Get();
            }
            return result;
        }

        /// <summary>
        /// Replaces only the first ordinal occurrence of search. "MSSQLSERVER" with "MS" removed
        /// gives "SQLSERVER". Text that does not contain search is returned unchanged.
        /// </summary>
        private static string ReplaceFirst(string text, string search, string replace)
        {
            int pos = text.IndexOf(search, StringComparison.Ordinal);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }

        /// <summary>
        /// A linear scan with a case-insensitive key comparison, so "DataFilesSizeKB" finds a key
        /// stored as "dataFilesSizeKb". Returns the ToString of the first matching value, or null
        /// when no key matches or the value is null.
        /// </summary>
        private static string GetStringValue(Dictionary<string, object> data, string key)
        {
            foreach (KeyValuePair<string, object> pair in data)
            {
                if (string.Equals(pair.Key, key, StringComparison.OrdinalIgnoreCase))
                {
                    return pair.Value?.ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Escapes backslashes first and then single and double quotes, so the backslashes added
        /// for quotes are not doubled again. Input a"b gives a\"b, and a\b gives a\\b. Null or
        /// empty input is returned as it is.
        /// </summary>
        private static string EscapeWql(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            return value.Replace(@"\", @"\\").Replace("'", @"\'").Replace("\"", "\\\"");
        }

        /// <summary>
        /// Reads the security descriptor of each share setting and adds one SharePermissionInfo per
        /// access control entry, each holding one PermissionInfo named after the share. An entry is
        /// added to the result before its trustee and flags are filled, so a failure in the inner
        /// try leaves an entry holding only the share name. Errors at share or entry level are
        /// logged and the loop goes on; an error from the query itself reaches the caller.
        /// </summary>
        public static List<SharePermissionInfo> GetSharePermissions()
        {
            List<SharePermissionInfo> result = new List<SharePermissionInfo>();

            using (ManagementObjectSearcher wmiQuerySearcherInstance =
                new ManagementObjectSearcher("select * FROM Win32_LogicalShareSecuritySetting"))

            {

                ManagementScope scope2 = new ManagementScope(@"root\cimv2", new ConnectionOptions() { Locale = "MS_409" });

                wmiQuerySearcherInstance.Options.ReturnImmediately = true;
                wmiQuerySearcherInstance.Options.Rewindable = false;
                wmiQuerySearcherInstance.Options.Timeout = new TimeSpan(0, 15, 0);

                wmiQuerySearcherInstance.Scope = scope2;
                // This query has no surrounding try, so an exception from Get or from enumeration
                // leaves the method.
                ManagementObjectCollection objects = wmiQuerySearcherInstance.Get();
                foreach (ManagementObject item in objects)
                {
                    try
                    {
                        InvokeMethodOptions methodOptions = new InvokeMethodOptions();
                        // GetSecurityDescriptor takes no input parameters. Its out parameters hold
                        // a Descriptor object whose DACL is an array of ACE objects.
                        ManagementBaseObject outParams = item.InvokeMethod("GetSecurityDescriptor", null, methodOptions);
                        if (outParams != null)
                        {
                            ManagementBaseObject secDesc = outParams["Descriptor"] as ManagementBaseObject;
                            if (secDesc != null)
                            {
                                ManagementBaseObject[] dacl = secDesc["DACL"] as ManagementBaseObject[];
                                if (dacl != null)
                                    foreach (ManagementBaseObject ace in dacl)
                                    {
                                        try
                                        {
                                            ManagementBaseObject trustee = ace["Trustee"] as ManagementBaseObject;
                                            int accessMask = int.Parse(ace["AccessMask"].ToString());
                                            // The masks are bits 0, 1 and 18 of AccessMask. A mask
                                            // of 3 sets read and write but not full access. Any
                                            // mask with bit 18 (262144) set gives full access,
                                            // whatever its other bits are.
                                            int readAccess = (int)Math.Pow(2, 0);
                                            int writeAccess = (int)Math.Pow(2, 1);
                                            int fullAccess = (int)Math.Pow(2, 18);

                                            SharePermissionInfo permissionInfo = new SharePermissionInfo();
                                            result.Add(permissionInfo);

                                            PermissionInfo permission = new PermissionInfo { Name = (string)item["Name"] };

                                            permissionInfo.Permissions.Add(permission);

                                            try
                                            {
                                                // The trustee text is "Domain\Name" when a domain is
                                                // present and the bare name otherwise. It stays
                                                // "unknown" when the trustee or its name is null.
                                                string name = "unknown";
                                                if (trustee != null)
                                                    if (!string.IsNullOrEmpty((string)trustee["Domain"]))
                                                    {
                                                        name = trustee["Domain"] + @"\" + trustee["Name"];
                                                    }
                                                    else
                                                    {
                                                        name = trustee["Name"] != null ? (string)trustee["Name"] : "unknown";
                                                    }

                                                permission.Trustee = name;
                                                permission.ReadAccess = (accessMask & readAccess) == readAccess;
                                                permission.WriteAccess = (accessMask & writeAccess) == writeAccess;
                                                permission.FullAccess = (accessMask & fullAccess) == fullAccess;
                                                // The raw AceType number is stored as text in
                                                // DenyAccess rather than as a boolean.
                                                permission.DenyAccess = ace["AceType"].ToString();
                                            }
                                            catch (Exception ex)
                                            {
                                                HandleWmiError(ex);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            HandleWmiError(ex);
                                        }
                                    }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        HandleWmiError(ex);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Joins USB controller-to-device links with plug-and-play entities to list USB devices.
        /// Both queries are read completely into dictionaries first. Then the dependent device ID
        /// of each link is compared, ignoring case, with the DeviceID of every entity, and each
        /// match adds a UsbDevice. Any exception ends the method, which returns the devices found
        /// up to that point.
        /// </summary>
        public static List<UsbDevice> GetUSBDevices()
        {
            List<UsbDevice> result = new List<UsbDevice>();
            List<Dictionary<string, object>> usbcontroller = new List<Dictionary<string, object>>();
            List<Dictionary<string, object>> pnpdevice = new List<Dictionary<string, object>>();

            try
            {
                using (ManagementObjectSearcher wmiQuerySearcherInstance =
                    new ManagementObjectSearcher("Select dependent From Win32_USBControllerDevice"))

                {

                    ManagementScope scope2 = new ManagementScope(@"root\cimv2", new ConnectionOptions() { Locale = "MS_409" });

                    wmiQuerySearcherInstance.Options.ReturnImmediately = true;
                    wmiQuerySearcherInstance.Options.Rewindable = false;
                    wmiQuerySearcherInstance.Options.Timeout = new TimeSpan(0, 15, 0);

                    wmiQuerySearcherInstance.Scope = scope2;
                    ManagementObjectCollection objects = wmiQuerySearcherInstance.Get();
                    foreach (ManagementObject item in objects)
                    {
                        Dictionary<string, object> res = new Dictionary<string, object>();

                        // Property names are copied exactly as WMI reports them. The lookups below
                        // use the exact keys "Dependent", "DeviceID", "Name" and "Manufacturer".
                        foreach (var var in item.Properties)
                            res.Add(var.Name, var.Value);
                        usbcontroller.Add(res);
                    }
                }
                using (ManagementObjectSearcher wmiQuerySearcherInstance =
                    new ManagementObjectSearcher("Select Name, Manufacturer, DeviceID  From Win32_PnPEntity"))

                {

                    ManagementScope scope2 = new ManagementScope(@"root\cimv2", new ConnectionOptions() { Locale = "MS_409" });

                    wmiQuerySearcherInstance.Options.ReturnImmediately = true;
                    wmiQuerySearcherInstance.Options.Rewindable = false;
                    wmiQuerySearcherInstance.Options.Timeout = new TimeSpan(0, 15, 0);

                    wmiQuerySearcherInstance.Scope = scope2;
                    ManagementObjectCollection objects = wmiQuerySearcherInstance.Get();
                    foreach (ManagementObject item in objects)
                    {
                        Dictionary<string, object> res = new Dictionary<string, object>();
                        foreach (var var in item.Properties)
                            res.Add(var.Name, var.Value);
                        pnpdevice.Add(res);
                    }
                }

                foreach (var use in usbcontroller)
                {
                    // A link without a Dependent value is skipped.
                    use.TryGetValue("Dependent", out object objDeviceId);

                    if (objDeviceId != null)
                    {
                        // Dependent is an object path with the device ID after the "="; quotes are
                        // removed and doubled backslashes are collapsed. A path ending
                        // DeviceID="USB\\VID_1\\X1" gives USB\VID_1\X1. A path without "=" leaves
                        // the ID empty.
                        string[] dependency = objDeviceId.ToString().Split('=');
                        string dependentDeviceID = string.Empty;

                        if (dependency.Count() > 1)
                            dependentDeviceID = dependency[1].Replace("\"", "").Replace(@"\\", @"\");


                        foreach (var pnpdev in pnpdevice)
                        {
                            pnpdev.TryGetValue("DeviceID", out object pnpDeviceID);

                            // Both IDs are upper-cased, so the match ignores case. Each entity is
                            // checked against each link.
                            if (pnpDeviceID != null && dependentDeviceID.ToUpper() == pnpDeviceID.ToString().ToUpper())
                            {
                                string serialNumber = string.Empty;
                                string friendlyName = string.Empty;
                                string manufacturer = string.Empty;

                                foreach (KeyValuePair<string, object> pair in pnpdev)
                                {
                                    if (pair.Key == "DeviceID")
                                    {
                                        if (pair.Value != null)
                                        {
                                            // The serial number is the third backslash-separated
                                            // part of DeviceID, so "USB\VID_1\X1" gives "X1". An
                                            // ID with fewer parts is used whole, trimmed.
                                            dependency = pair.Value.ToString().Split('\\');
                                            if (dependency.Count() > 2)
                                            {
                                                serialNumber = dependency[2].Trimm();
                                            }
                                            else
                                            {
                                                serialNumber = pair.Value == null ? "" : pair.Value.ToString().Trimm();
                                            }
                                        }
                                        else
                                        {
                                            serialNumber = pair.Value == null ? "" : pair.Value.ToString().Trimm();
                                        }
                                    }
                                    else if (pair.Key == "Name")
                                    {
                                        friendlyName = pair.Value == null ? "" : pair.Value.ToString().Trimm();
                                    }
                                    else if (pair.Key == "Manufacturer")
                                    {
                                        manufacturer = pair.Value == null ? "" : pair.Value.ToString().Trimm();
                                    }
                                }

                                // DeviceKey carries the entity's Name and DeviceValue the serial
                                // number derived above. Values that are missing stay empty
                                // strings.
                                UsbDevice tmpDevice = new UsbDevice
                                {
                                    DeviceKey = friendlyName,
                                    DeviceValue = serialNumber,
                                    Manufacturer = manufacturer
                                };
                                result.Add(tmpDevice);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleWmiError(ex);
            }

           

            return result;
        }

        /// <summary>
        /// Uses the same encoding GetWMI applies to boolean properties: true gives "1" and false
        /// gives "0".
        /// </summary>
        public static string BoolToOneZero(bool bl)
        {
            return bl ? "1" : "0";
        }

        /// <summary>
        /// Lists the members of local groups. One query selects the groups, then a Win32_GroupUser
        /// query for each group returns its membership associations. Each association becomes a
        /// UserInGroupInfo by parsing its GroupComponent and PartComponent object paths. When
        /// windowsScan.IsWin2000 is set, groups are selected by a domain equal to the computer
        /// name; otherwise they are selected by LocalAccount. An error in any group is logged
        /// through HandleWmiError and ends the whole method with the memberships gathered so far.
        /// </summary>
        public static List<UserInGroupInfo> GetTheUsersAndGroups(WindowsScan windowsScan)
        {
            List<UserInGroupInfo> result = new List<UserInGroupInfo>();

            try
            {
                string querystring;
                if (windowsScan.IsWin2000)
                {
                    querystring = "SELECT name,SID from Win32_Group where domain = '" + EscapeWql(windowsScan.Computername) + "'";
                }
                else
                {
                    querystring = "SELECT name,SID from Win32_Group where LocalAccount='true'";
                }

                using (ManagementObjectSearcher wmiQuerySearcherInstance =
                    new ManagementObjectSearcher(querystring))

                {

                    ManagementScope scope2 = new ManagementScope(@"root\cimv2", new ConnectionOptions() { Locale = "MS_409" });

                    wmiQuerySearcherInstance.Options.ReturnImmediately = true;
                    wmiQuerySearcherInstance.Options.Rewindable = false;
                    wmiQuerySearcherInstance.Options.Timeout = new TimeSpan(0, 15, 0);

                    wmiQuerySearcherInstance.Scope = scope2;
                    ManagementObjectCollection objects = wmiQuerySearcherInstance.Get();
                    foreach (ManagementObject item in objects)
                    {
                        try
                        {
                            if (item["Name"].ToString().Contains("'"))
                            {
                                continue; // Name contains ' so it can crash the WMI query
                            }

                            // The association query matches on the group's full object path, built
                            // from the computer name as Domain and the group name.
                            using (ManagementObjectSearcher wmiQuerySearcherInstance2 =
                                new ManagementObjectSearcher("select * from win32_groupuser where groupcomponent=\"Win32_Group.Domain='" + windowsScan.Computername + "',Name='" + item["Name"] + "'\""))

                            {
                                wmiQuerySearcherInstance2.Options.ReturnImmediately = true;
                                wmiQuerySearcherInstance2.Options.Rewindable = false;
                                wmiQuerySearcherInstance2.Options.Timeout = new TimeSpan(0, 15, 0);

                                wmiQuerySearcherInstance2.Scope = scope2;
                                // Uses the same root\cimv2 scope object as the group query.
                                ManagementObjectCollection objects2 = wmiQuerySearcherInstance2.Get();
                                foreach (ManagementObject item2 in objects2)
                                {

                                    // A group counts as an admin group when its SID ends in
                                    // "-544". The flag depends only on the group, so every member
                                    // row of that group carries the same value.
                                    bool IsAdminGroup = item["SID"].ToString().Right(4) == "-544";
                                    UserInGroupInfo userInGroup = new UserInGroupInfo
                                    {
                                        IsAdminGroup = IsAdminGroup,
                                        GroupName = GetGroupname(item2["Groupcomponent"].ToString()),
                                        DomainName = GetDomainname(item2["Partcomponent"].ToString()),
                                        UserName = GetUsername(item2["Partcomponent"].ToString()),
                                        AccountType = GetAccounttype(item2["Partcomponent"].ToString())
                                    };

                                    result.Add(userInGroup);
                                }
                            }
                        }
                        finally
                        {
                            // Each group object is disposed even when its membership query throws,
                            // before the exception reaches the outer catch.
                            item.Dispose();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                HandleWmiError(ex);
            }

            return result;
        }

        /// <summary>
        /// Invalid-namespace and invalid-class errors are dropped without logging, which keeps
        /// probes for providers or counter classes that a machine lacks out of the log. Everything
        /// else is logged, with querystring added to the message when a caller supplies it.
        /// </summary>
        private static void HandleWmiError(Exception ex, string querystring = null)
        {
            if (ex is ManagementException e && (e.ErrorCode == ManagementStatus.InvalidNamespace || e.ErrorCode == ManagementStatus.InvalidClass))
            {
                //skip logging invalid namespace and invalid class
            }
            else
            {
                if (querystring != null)
                    Logger.Error("Error while getting WMI values for " + querystring, ex);
                else
                    Logger.Error(ex);
            }
        }

        /// <param name="WMIvalue">The WMI Group component to parse</param>
        /// <returns>The name of the group</returns>
        public static string GetGroupname(string WMIvalue)
        {
            // Returns the text between the ",Name=" marker and the final character. For
            // ...Win32_Group.Domain="PC1",Name="Users", num1 is the marker index plus 9. Substring
            // starts one position earlier, at the first character after the 8-character marker,
            // and takes Length minus num1 characters, which stops before the closing quote and
            // gives Users. Any exception gives an empty string.
            try
            {
                int num1 = Convert.ToInt32(WMIvalue.IndexOf(@""",Name=""") + @""",Name=""".Length + 1);
                int num2 = WMIvalue.Length;

                return WMIvalue.Substring(num1 - 1, (num2 - num1));

            }
            catch
            {
                return "";
            }
        }

        /// <param name="WMIvalue">The WMI part component to parse</param>
        /// <returns>The name of the domain</returns>
        public static string GetDomainname(string WMIvalue)
        {
            // With a .Domain=" marker present, returns the text between it and the ",Name="
            // marker. For Win32_UserAccount.Domain="PC1",Name="user1", num1 is the marker index
            // plus 10, and the Substring from num1 minus 1 yields PC1. Without the marker num1 is
            // 1, and the result is everything before ",Name=". Any exception gives an empty
            // string.
            try
            {
                int num1; 
                if (WMIvalue.ToLower().IndexOf(@".Domain=""".ToLower()) + 1 != 0)
                {
                    num1 = Convert.ToInt32(WMIvalue.IndexOf(@".Domain=""") + @".Domain=""".Length + 1);

                }
                else
                {
                    num1 = 1;
                }

                int num2 = WMIvalue.IndexOf(@""",Name=""");
                return WMIvalue.Substring(num1 - 1, num2 - num1 + 1);
            }
            catch
            {
                return "";
            }
        }

        /// <param name="WMIvalue">The WMI part component to parse</param>
        /// <returns>The name of the user</returns>
        public static string GetUsername(string WMIvalue)
        {
            // Applies the same arithmetic as GetGroupname to the PartComponent path. It returns
            // the member's name after the ",Name=" marker without the closing quote, or an empty
            // string on any exception.
            try
            {
                int num1 = Convert.ToInt32(WMIvalue.IndexOf(@""",Name=""") + @""",Name=""".Length + 1);
                int num2 = WMIvalue.Length;
                return WMIvalue.Substring(num1 - 1, (num2 - num1));
            }
            catch
            {
                return "";
            }
        }
        /// <param name="WMIvalue">The WMI part component to parse</param>
        /// <returns>The account type as a string</returns>
        public static string GetAccounttype(string WMIvalue)
        {
            // Returns "2" when the member path refers to a Win32_SystemAccount and "1" for any
            // other path.
            if (WMIvalue.IndexOf(@"Win32_SystemAccount.Domain=""") == -1)
            {
                return "1";
            }
            else
                return "2";
        }

        /// <summary>
        /// Reports whether the query can be run in the given scope: true when Get returns without
        /// throwing, false on any exception. The result collection is not enumerated. The
        /// connection timeout is one minute, and enablePrivileges sets the connection's privilege
        /// flag.
        /// </summary>
        public static bool WMIQueryValid(string querystr, string scopestring, bool enablePrivileges = false)
        {
            bool result;

            ManagementScope scope = null;
            ManagementObjectSearcher wmiQuerySearcherInstance = null;

            ConnectionOptions conn = new ConnectionOptions()
            {
                Timeout = new TimeSpan(0, 1, 0),
                Locale = @"MS_409"
            };

            if (enablePrivileges)
                conn.EnablePrivileges = true;

            try
            {
                scope = new ManagementScope(scopestring, conn);

                using (wmiQuerySearcherInstance = new ManagementObjectSearcher(querystr))
                {
                    wmiQuerySearcherInstance.Options.ReturnImmediately = true;
                    wmiQuerySearcherInstance.Options.Rewindable = false;
                    wmiQuerySearcherInstance.Options.Timeout = new TimeSpan(0, 15, 0);
                    wmiQuerySearcherInstance.Scope = scope;
                    wmiQuerySearcherInstance.Get();
                    result = true;
                }
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Runs the given query and returns one ScanCollection per result object, each holding one
        /// ScanRecord per named property with its value turned into a string by property name and
        /// section. Reading stops after 1000 rows. A failure while reading one property sets that
        /// value to "Error retrieving value". A failure during enumeration keeps the rows read so
        /// far, and LSFloppyExtra then runs on whatever was collected. Chrono times the whole call
        /// under a label padded to 30 characters.
        /// </summary>
        public static List<ScanCollection> GetWMI(WindowsScan windowsScan, Model.Section section,
                                                    string scopestring, string querystr, bool enablePrivileges = true)
        {

            using (new Chrono("GetWmi for section " + section.ToString().PadRight(30)))
            {
                List<ScanCollection> result = new List<ScanCollection>();

                int rownumber = 1;

                ConnectionOptions conn = new ConnectionOptions()
                {
                    Timeout = new TimeSpan(0, 1, 0),
                    Locale = @"MS_409"
                };

                if (enablePrivileges)
                    conn.EnablePrivileges = true;

                try
                {
                    ManagementScope scope = new ManagementScope(scopestring, conn);

                    using (ManagementObjectSearcher wmiQuerySearcherInstance = new ManagementObjectSearcher(querystr))
                    {
                        try
                        {
                            wmiQuerySearcherInstance.Options.ReturnImmediately = true;
                            wmiQuerySearcherInstance.Options.Rewindable = false;
                            // Uses a 30-minute timeout, twice the 15 minutes used by the other
                            // queries in this class.
                            wmiQuerySearcherInstance.Options.Timeout = new TimeSpan(0, 30, 0);
                            wmiQuerySearcherInstance.Scope = scope;

                            foreach (ManagementBaseObject objectInstance in wmiQuerySearcherInstance.Get())
                            {
                                ScanCollection column = new ScanCollection();
                                // The collection is added before it is filled, so a row that an
                                // enumeration error interrupts still appears with the records
                                // added up to that point.
                                result.Add(column);
                                foreach (PropertyData item in objectInstance.Properties)
                                {
                                    // A null value becomes an empty string, and the switch below
                                    // uses this text as the raw value in most cases.
                                    string mgmtValue = objectInstance[item.Name]?.ToString();
                                    string value = "";

                                    if (string.IsNullOrEmpty(item.Name))
                                        continue;

                                    if (mgmtValue == null)
                                    {
                                        mgmtValue = string.Empty;
                                    }

                                    // In the antivirus section, an "antivirusenabled" property in
                                    // any case is replaced by two records: a fixed DisplayName of
                                    // "Windows Defender" and onAccessScanningEnabled holding the
                                    // raw value. The property gets no record under its own name.
                                    if (item.Name.ToLowerInvariant().Equals("antivirusenabled") && section.ToString().ToLowerInvariant().Equals("antivirus"))
                                    {
                                        column.Add(new ScanRecord { Key = "DisplayName", Value = "Windows Defender" });
                                        column.Add(new ScanRecord { Key = "onAccessScanningEnabled", Value = mgmtValue });
                                        continue;
                                    }

                                    try
                                    {


                                        switch (item.Name.ToLower())
                                        {
                                            case "timegenerated":
                                                value = mgmtValue.Trimm();
                                                break;
                                            case "message":
                                                // Messages longer than 3900 characters after
                                                // trimming are cut to 3900.
                                                if (mgmtValue.Trim().Len() > 3900)
                                                {
                                                    value = mgmtValue.Trimm().Left(3900);
                                                    break;
                                                }
                                                value = mgmtValue.Trimm();
                                                break;
                                            case "type":
                                                // Only the EVENTLOG section recodes Type: "error"
                                                // gives "1", "warning" gives "2" and "security audit
                                                // failure" gives "5". Any other type leaves the
                                                // value empty. Other sections keep the trimmed text.
                                                if (section.ToString().ToUpper() != "EVENTLOG")
                                                {
                                                    value = mgmtValue.Trimm();
                                                    break;
                                                }
                                                switch ((mgmtValue.Trimm()).LCase())
                                                {
                                                    case "error":
                                                        value = "1";
                                                        break;
                                                    case "warning":
                                                        value = "2";
                                                        break;
                                                    case "security audit failure":
                                                        value = "5";
                                                        break;
                                                    default:
                                                        break;
                                                }
                                                break;
                                            case "adapterram":
                                                // AdapterRAM is replaced by a value read from the
                                                // registry through WMI, which is empty when no
                                                // matching adapter key is found.
                                                value = GetAdapterRamFromRegistry(objectInstance, scope, conn);
                                                break;
                                            default:
                                                // Booleans become "1" or "0", and arrays go through
                                                // ConvertArray. A failing array conversion is logged
                                                // and leaves the value empty.
                                                if (objectInstance[item.Name] is bool)
                                                {
                                                    value = (bool)objectInstance[item.Name] ? "1" : "0";
                                                    break;
                                                }

                                                if (objectInstance[item.Name] is System.Array)
                                                {
                                                    try
                                                    {
                                                        value = ConvertArray((Array)objectInstance[item.Name]).Trimm();
                                                    }
                                                    catch (Exception ex)
                                                    {
                                                        Logger.Error(ex);
                                                    }
                                                    break;
                                                }

                                                value = mgmtValue.Trimm();
                                                break;
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        string mess = "Error while getting property for WMI query: " + querystr;
                                        HandleWmiError(ex, mess);
                                        // The record is still added, under the property's own
                                        // name, with this fixed text as its value.
                                        value = "Error retrieving value";
                                    }

                                    ScanRecord myScanRecord = new ScanRecord { Key = item.Name, Value = value };
                                    column.Add(myScanRecord);
                                }

                                // rownumber starts at 1 and grows after each row, so the check
                                // fires after the 1000th row, and at most 1000 collections are
                                // returned.
                                rownumber++;

                                if (rownumber > 1000)
                                {
                                    break;
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            string mess = "Error while retrieving value for WMI query: " + querystr;
                            HandleWmiError(ex, mess);
                        }

                    }

                    // Runs after the searcher is disposed, and also when enumeration failed, so it
                    // may see a partial or empty list. It changes the list only for the FLOPPY
                    // section.
                    LSFloppyExtra(windowsScan, section, result);
                }
                catch (Exception ex)
                {
                    string mess = "Error for WMI query: " + querystr;
                    HandleWmiError(ex, mess);
                }
                return result;
            }
        }

        /// <summary>
        /// On FLOPPY scans with IsVistaOrHigher set, adds AdapterSerialNumber and BusType records
        /// from MSFT_Disk to the row whose "Index" record equals the disk Number as text. A disk
        /// with Number 1 goes to the first row whose Index value is exactly "1". Only that row gets
        /// the records, and null properties are skipped. An error is logged and stops any further
        /// matching.
        /// </summary>
        private static void LSFloppyExtra(WindowsScan windowsScan, Model.Section section, List<ScanCollection> result)
        {
            if (section != Model.Section.FLOPPY || !windowsScan.IsVistaOrHigher)
                return;

            string querystr = "SELECT Number, AdapterSerialNumber, BusType FROM MSFT_Disk";

            try
            {
                ConnectionOptions conn = new ConnectionOptions()
                {
                    Timeout = new TimeSpan(0, 1, 0),
                    Locale = @"MS_409"
                };

                // The storage namespace path is written with forward slashes, unlike the backslash
                // paths used elsewhere in this class.
                const string path = @"root/Microsoft/Windows/Storage";

                ManagementScope scope = new ManagementScope(path, conn);

                using (ManagementObjectSearcher wmiQuerySearcherInstance = new ManagementObjectSearcher(querystr))
                {
                    wmiQuerySearcherInstance.Options.ReturnImmediately = true;
                    wmiQuerySearcherInstance.Options.Rewindable = false;
                    wmiQuerySearcherInstance.Options.Timeout = new TimeSpan(0, 30, 0);
                    wmiQuerySearcherInstance.Scope = scope;

                    foreach (ManagementBaseObject objectInstance in wmiQuerySearcherInstance.Get())
                    {
                        // Disks without a Number cannot be matched to a row and are skipped.
                        if (objectInstance["Number"] == null)
                            continue;

                        string floppyIndExt = objectInstance["Number"].ToString();

                        foreach (var column in result)
                        {
                            // OfType keeps only the row's ScanRecord items and takes the first one
                            // with the key "Index". The comparison is ordinal string equality.
                            ScanRecord floppyIndLcl = column.OfType<ScanRecord>()
                                                            .FirstOrDefault(r => r.Key == "Index");
                            if (floppyIndLcl != null && floppyIndLcl.Value == floppyIndExt)
                            {
                                if (objectInstance["AdapterSerialNumber"] != null)
                                {
                                    column.Add(new ScanRecord { Key = "AdapterSerialNumber", Value = objectInstance["AdapterSerialNumber"].ToString() });
                                }
                                if (objectInstance["BusType"] != null)
                                {
                                    column.Add(new ScanRecord { Key = "BusType", Value = objectInstance["BusType"].ToString() });
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string mess = "Error while retrieving value for WMI query: " + querystr;
                HandleWmiError(ex, mess);
            }
        }

        /// <summary>
        /// Searches the subkeys of a fixed device class key for those whose MatchingDeviceId
        /// appears, ignoring case, inside the object's PNPDeviceId, and reads
        /// HardwareInformation.qwMemorySize from them as a 64-bit number. The loop does not stop at
        /// a match, so the last matching key that has a value wins; with no match the result is an
        /// empty string. Per-subkey errors are logged at debug level. An exception while reading
        /// PNPDeviceId reaches GetWMI, which records "Error retrieving value".
        /// </summary>
        private static string GetAdapterRamFromRegistry(ManagementBaseObject objMgmt, ManagementScope scope, ConnectionOptions options)
        {
            const string registry = @"SYSTEM\CurrentControlSet\Control\Class\{4d36e968-e325-11ce-bfc1-08002be10318}";

            List<string> regKeys = WmiUtils.GetRegistryKeysWithWmi(registry, scope, options);

            string deviceId = objMgmt.Properties["PNPDeviceId"].Value.ToString();
            string qwMemorySize = string.Empty;
            foreach (string regKey in regKeys)
            {
                string registryKey = registry + @"\" + regKey;
                try
                {
                    string matchingDeviceId = WmiUtils.GetRegistryValueWithWmi(registryKey, "MatchingDeviceId", scope, options)?.ToString();
                    // The test is containment rather than equality, so a MatchingDeviceId of
                    // "pci\ven_1" matches any PNPDeviceId that includes it.
                    bool deviceIdContains = matchingDeviceId != null && deviceId.ToLower().Contains(matchingDeviceId.ToLower());
                    if (!deviceIdContains)
                    {
                        continue;
                    }

                    // showErrors is false because a matching key may lack this value; a null
                    // result leaves the previous qwMemorySize in place.
                    object vramValue = WmiUtils.GetRegistryValueWithWmi(registryKey, @"HardwareInformation.qwMemorySize", scope, options, showErrors: false);
                    if (vramValue != null)
                    {
                        qwMemorySize = Convert.ToInt64(vramValue).ToString();
                    }
                }
                catch (Exception e)
                {
                    Logger.DBG(e, @"Error when getting the vram from the registry for key: " + regKey);
                }
            }

            return qwMemorySize;
        }

        /// <summary>
        /// A case-sensitive membership test against five fixed section names, so "eventlog" in
        /// lower case returns false. The list is built again on every call.
        /// </summary>
        public static bool IsAlwaysIncludedSection(string section)
        {

            List<string> sections = new List<string>();
            sections.Add("EVENTLOG");
            sections.Add("UPTIME");
            sections.Add("PROCESS");
            sections.Add("HARDDISK");
            sections.Add("SERVICES");
            return (sections.Contains(section));

        }


        /// <summary>
        /// Parses the leading fourteen digits of a WMI datetime string as year, month, day, hour,
        /// minute and second, and ignores the rest. Asterisks, which CIM datetimes use for
        /// unspecified fields, are turned into zeros first. If a field fails to parse, the error is
        /// logged, and that field and the later ones stay 0 when the DateTime is built.
        /// </summary>
        public static DateTime WMIDateToDate(string s)
        {
            int lngYear = 0;
            int lngMonth = 0;
            int lngDay = 0;
            int lngHour = 0;
            int lngMinute = 0;
            int lngSecond = 0;

            s = s.Replace("*", "0");

            //'Year, 4 digits at beginning of string
            //'Month, 2 digits at positions 5 and 6
            //'Day, 2 digits at positions 7 and 8
            //'Hours, 2 digits at positions 9 and 10
            //'Minutes, 2 digits at positions 11 and 12
            //'Seconds, 2 digits at positions 13 and 14

            try
            {
                lngYear = int.Parse(s.Left(4));
                lngMonth = int.Parse(s.Substring(4, 2));
                lngDay = int.Parse(s.Substring(6, 2));
                lngHour = int.Parse(s.Substring(8, 2));
                lngMinute = int.Parse(s.Substring(10, 2));
                lngSecond = int.Parse(s.Substring(12, 2));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            DateTime date = new DateTime(lngYear, lngMonth, lngDay, lngHour, lngMinute, lngSecond);

            // Clamps the value to SqlDateTime's range: a date below its minimum or above its
            // maximum is replaced by that bound.
            if (date < SqlDateTime.MinValue.Value) date = SqlDateTime.MinValue.Value;
            if (date > SqlDateTime.MaxValue.Value) date = SqlDateTime.MaxValue.Value;

            return date;

        }


        /// <summary>
        /// Parses the same fixed-position digits as WMIDateToDate. Only when VistaOrLater is true
        /// does it add Bias minutes and format the DateTime with Convert.ToString under the current
        /// culture; otherwise it returns an empty string. A Bias of "60" moves the parsed time one
        /// hour later, "-120" moves it two hours earlier, and an empty or blank Bias adds nothing.
        /// Unlike WMIDateToDate, it applies no clamping.
        /// </summary>
        public static string EventlogToDateTime(string s, bool VistaOrLater, string Bias)
        {
            int lngYear = 0;
            int lngMonth = 0;
            int lngDay = 0;
            int lngHour = 0;
            int lngMinute = 0;
            int lngSecond = 0;

            s = s.Replace("*", "0");

            try
            {
                lngYear = int.Parse(s.Left(4));
                lngMonth = int.Parse(s.Substring(4, 2));
                lngDay = int.Parse(s.Substring(6, 2));
                lngHour = int.Parse(s.Substring(8, 2));
                lngMinute = int.Parse(s.Substring(10, 2));
                lngSecond = int.Parse(s.Substring(12, 2));
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            DateTime dat = new DateTime(lngYear, lngMonth, lngDay, lngHour, lngMinute, lngSecond);

            string calculatedDateString = "";

            if (VistaOrLater)
            {
                // A Bias that is not numeric throws from Int32.Parse; this method does not catch
                // it.
                calculatedDateString = Convert.ToString(dat.AddMinutes(string.IsNullOrWhiteSpace(Bias) ? 0 : Int32.Parse(Bias)));
            }

            return calculatedDateString;
        }


        /// <summary>
        /// Joins array elements into one string. An empty array gives "", and a single element
        /// gives its ToString without separator or brackets. In longer arrays each element is
        /// followed by " , ", with UInt16 values wrapped in brackets. A null element adds only its
        /// separator.
        /// </summary>
        private static string ConvertArray(System.Array myarray)
        {
            var @out = "";

            if (myarray.Length == 0)
            {
                return "";
            }
            else if (myarray.Length == 1)
            {
                @out = myarray.GetValue(0).ToString();
            }
            else
            {
                for (int j = 0; j <= myarray.Length - 1; j++)
                {
                    if (myarray.GetValue(j) is UInt16)
                    {
                        @out = @out + "[" + Convert.ToUInt16(myarray.GetValue(j)) + "] , ";
                    }
                    else
                    {
                        @out = @out + myarray.GetValue(j)?.ToString() + " , ";
                    }
                }
                // For two UInt16 values 3 and 4 the loop builds "[3] , [4] , ", and Left receives
                // its length minus 2, which drops the final " ,".
                @out = @out.Left(@out.Length - 2);
            }
            return @out;
        }

        /// <summary>
        /// List should be ordered from the newest to the oldest SQL server version, otherwise function will return the wrong value
        /// </summary>
        /// <remarks>
        /// In list below we have the following sequence for older SQL server versions like:
        /// SQL Server 7 has mapping as 7.
        /// SQL Server 2000 has mapping as 8.
        /// so if we extract 7 from full SQL Server version (which is 7.0.9.10.8) then 7 as major version will be evaluated first.
        /// </remarks>
        private static Dictionary<string, string> _sqlVersionMapping = new Dictionary<string, string> {
            {"17.", "2025"},       
            {"16.", "2022"},
            {"15.", "2019" },
            { "14.", "2017" },
            { "13.", "2016" },
            { "12.", "2014" },
            { "11.", "2012" },
            { "10.5", "2008 R2" },
            { "10.", "2008" },
            { "9.", "2005" },
            { "8.", "2000" },        
            { "7.", "7" },
            { "6.5", "6.5" }
        };
    }
}
