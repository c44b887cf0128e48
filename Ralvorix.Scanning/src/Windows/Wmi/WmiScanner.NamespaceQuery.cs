/*
 * Runs a WQL query against a WMI namespace on a scanning target and streams one dictionary of the
 * requested properties per returned object. The connection scope and the searcher sit in using
 * blocks inside an iterator. Both therefore stay open while the caller enumerates and are disposed
 * when enumeration ends or the enumerator is disposed.
 */
using System.Collections.Generic;
using System.Management;
using Ralvorix.Scanning.Windows.Wmi.Enums;
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Service.Domain.DriverScanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.Wmi;

namespace Ralvorix.Scanning.Windows.Wmi
{
    public partial class WmiScanner : IWmiScanner
    {
        public IEnumerable<WmiResultDictionary> Wmiquery(string scopeName, WmiScanningTarget wmiScanningTarget, WmiQueryNamespaceType wmiQueryNamespaceType, IEnumerable<string> wmiProperties, string wmiClassName)
        {
            using (var wmiScope = new ManagementScopeDisposer(scopeName, wmiScanningTarget?.AssetName, wmiScanningTarget?.IpAddress, wmiScanningTarget?.UserName, MyStrings.SecureStringToString(wmiScanningTarget?.Password), wmiQueryNamespaceType))
            {
                // For example, properties Name and Version with class Win32_Service give "SELECT
                // Name, Version FROM Win32_Service".
                var query = string.Concat("SELECT ", string.Join(", ", wmiProperties), " FROM ", wmiClassName);
                // Non-rewindable results that return immediately let WMI stream objects without
                // caching them, so each call's sequence can be walked only once.
                var queryOptions = new EnumerationOptions { Rewindable = false, ReturnImmediately = true, Timeout = WmiUtils.GetQueryTimeoutFromSettingsOrDefaultTo15Minutes() };

                using (var managementObjectDisposer = new ManagementObjectDisposer())
                {
                    foreach (ManagementBaseObject queryResult in managementObjectDisposer.Get(query, wmiScope.Scope, queryOptions))
                    {
                        yield return new WmiResultDictionary(WmiUtils.MapManagementObjectToDictionary(queryResult, wmiProperties));
                    }
                }
            }
        }
    }
}
