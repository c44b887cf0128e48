/*
 * Runs a WMI SELECT against a scanning target and returns each matching object as a dictionary of
 * the requested properties. The scope and query objects are opened inside the iterator, so they
 * exist only while the caller enumerates and are disposed when enumeration ends or the enumerator
 * is disposed.
 */
using System.Collections.Generic;
using System.Management;
using Ralvorix.Service.Domain.DriverScanning;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Wmi;
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Service.Utilities.Strings;
using static Ralvorix.Service.Utilities.Wmi.WmiUtils;

namespace Ralvorix.Scanning.Windows.Wmi
{
    /// <summary>
    /// This class holds the methods used for scanning Windows computers.
    /// </summary>
    public partial class WmiScanner : IWmiScanner
    {
        private static IEnumerable<WmiResultDictionary> GetWmiData(string wmiNamespace, WmiScanningTarget target, AuthenticationLevel authenticationLevel, IEnumerable<string> propertyNames, string query)
        {
            using (var scopeDisposer = new ManagementScopeDisposer(wmiNamespace, target?.AssetName, target?.IpAddress, target?.UserName, (target?.Password).SecureStringToString(), authenticationLevel))
            {
                var options = new EnumerationOptions();
                // A forward-only enumeration that returns immediately lets results stream one at a
                // time, but they can be walked only once.
                options.Rewindable = false;
                options.ReturnImmediately = true;
                options.Timeout = ScanUtils.GetWmiQueryTimeoutFromSettingsOrDefaultTo3Minutes();
                // For propertyNames Name and Version and query Win32_Service, this gives SELECT
                // Name,Version FROM Win32_Service; query supplies everything after FROM.
                string newQuery = $"SELECT {string.Join(",", propertyNames)} FROM {query}";
                using (var objectDisposer = new ManagementObjectDisposer())
                using (var enumerator = objectDisposer.Get(newQuery, scopeDisposer.Scope, options).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var wmiData = enumerator.Current;
                        yield return new WmiResultDictionary(MapManagementObjectToDictionary(wmiData, propertyNames));
                    }
                }
            }
        }
    }
}
