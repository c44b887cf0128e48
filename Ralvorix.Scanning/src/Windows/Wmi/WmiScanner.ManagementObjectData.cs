/*
 * Runs a WQL SELECT of the requested properties from a WMI class and yields each row as an
 * ExpandoObject. A remote asset is reached by IP address or asset name with the supplied user and
 * password. A missing asset, or one whose name matches the local host, is queried locally with
 * default options. Searcher and results are disposed when enumeration ends.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Management;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Strings;

namespace Ralvorix.Scanning.Windows.Wmi
{
    public partial class WmiScanner : IWmiScanner
    {
        public IEnumerable<ExpandoObject> GetManagementObjectData(IEnumerable<string> queryProperties, string wmiClass, AssetCredentials assetCredentials, string localHostName, string namespaceName)
        {
            // For example, properties Name and State with class Win32_Service give "SELECT Name,
            // State FROM Win32_Service".
            var tableProjection =
                $"SELECT {string.Join(", ", queryProperties)} FROM {wmiClass}";

            ManagementScope managementScope;
            if (assetCredentials != null && (!string.IsNullOrEmpty(assetCredentials.AssetName) || !string.IsNullOrEmpty(assetCredentials.IpAddress)))
            {
                // Only AssetName is compared, ignoring case, so an asset known only by IP address
                // is always treated as remote.
                if (!localHostName.Equals(assetCredentials.AssetName, StringComparison.InvariantCultureIgnoreCase))
                {
                    var connectionOptions = new ConnectionOptions
                    {
                        Username = assetCredentials.UserName,
                        Password = assetCredentials.Password.SecureStringToString()
                    };
                    // The IP address wins over the name: AssetName host01 with a null IpAddress
                    // and namespace root\cimv2 gives \\host01\root\cimv2.
                    managementScope = new ManagementScope(
                        string.Concat(@"\\", assetCredentials.IpAddress ?? assetCredentials.AssetName, @"\", namespaceName),
                        connectionOptions);
                }
                else
                {
                    var connectionOptions = new ConnectionOptions();
                    managementScope = new ManagementScope(namespaceName ?? string.Empty, connectionOptions);
                }
            }
            else
            {
                var connectionOptions = new ConnectionOptions();
                managementScope = new ManagementScope(namespaceName ?? string.Empty, connectionOptions);
            }

            // ReturnImmediately with Rewindable false gives a forward-only enumeration that reads
            // results as they are consumed, and each call is allowed up to 15 minutes.
            using (var searcher = new ManagementObjectSearcher(tableProjection)
            {
                Scope = managementScope,
                Options =
                {
                    ReturnImmediately = true,
                    Rewindable = false,
                    Timeout = TimeSpan.FromMinutes(15)
                }
            })
            using (var queryResults = searcher.Get())
            {
                foreach (var queryResult in queryResults)
                {
                    yield return CreateExpandoObject(queryResult, queryProperties);
                    // The yielded object is handed out first, and the row is disposed only when
                    // the caller asks for the next item.
                    queryResult.Dispose();
                }
            }
        }
    }
}
