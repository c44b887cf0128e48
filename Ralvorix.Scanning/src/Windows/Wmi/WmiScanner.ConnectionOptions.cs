/*
 * Runs a WQL query for chosen columns of one WMI class on a remote host and yields each row as an
 * ExpandoObject. Being an iterator, it queries only when enumerated, and disposes the searcher,
 * collection and enumerator when enumeration ends or is abandoned.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Management;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Enums;
using Ralvorix.Service.Utilities.Wmi;
using Ralvorix.Service.Utilities.Wmi.Extensions;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Domain.Scanning;
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Service.Utilities.Wmi.Interfaces;

namespace Ralvorix.Scanning.Windows.Wmi
{
    public partial class WmiScanner : IWmiScanner
    {
        public IEnumerable<ExpandoObject> GetWmiObjects(string ipAddress, ConnectionOptions connectionOptions, string wmiNamespace, string[] columns, string className)
        {
            var scope = GetManagementScope(ipAddress, connectionOptions, wmiNamespace);
            // Columns Name and Caption with class Win32_Service give SELECT Name, Caption FROM
            // Win32_Service.
            var query = new ObjectQuery("SELECT " + string.Join(", ", columns) + " FROM " + className);
            var options = new EnumerationOptions
            {
                Rewindable = false,
                ReturnImmediately = false,
                Timeout = WmiUtils.GetQueryTimeoutFromSettingsOrDefaultTo15Minutes()
            };

            using (var searcher = new ManagementObjectSearcher(scope, query, options))
            using (var managementObjects = searcher.Get())
            using (var enumerator = managementObjects.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    // Each object is disposed when the consumer asks for the next item, so it is
                    // converted before yielding.
                    using (var managementObject = enumerator.Current)
                    {
                        yield return ConvertToExpandoObject(managementObject, columns);
                    }
                }
            }
        }
    }
}
