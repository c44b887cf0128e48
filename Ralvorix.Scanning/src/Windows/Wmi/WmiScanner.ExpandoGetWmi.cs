using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Management;

using Ralvorix.Service.Domain.DriverScanning;
using Ralvorix.Service.Logging;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.Collections;

namespace Ralvorix.Scanning.Windows.Wmi
{
  public partial class WmiScanner : IWmiScanner
  {
    /// <summary>
    /// Execute WMI query
    /// </summary>
    /// <param name="target">Use username, password and domain if set from <see cref="WmiScanningTarget" /> </param>
    /// <param name="wmiNamespace">Example: root\cimv2</param>
    /// <param name="wmiClass">The WMI class to scan for</param>
    /// <param name="selectFields">(Optional) The fields to be returned by the WMI scan - '*' for all</param>
    /// <returns>Data, dynamic object usable as: result.FieldName.ToString();</returns>
    public IEnumerable<ExpandoObject> GetWmi(string scanServerName, WmiScanningTarget target, string wmiNamespace, string wmiClass, string[] selectFields)
    {
      var scope = GetManagementScope(scanServerName, wmiNamespace, target);
      // A null selectFields becomes "*", for example "SELECT * From Win32_Service".
      ObjectQuery query = new ObjectQuery(string.Concat("SELECT ", string.Join(",", selectFields ?? new[]
      {
        "*"
      }), " From ", wmiClass));

      EnumerationOptions options = new EnumerationOptions();
      // A forward-only enumeration that is not rewindable saves memory, but the results can be
      // walked only once.
      options.Rewindable = false;
      options.ReturnImmediately = false;
      // A query that gets no answer within 15 minutes times out instead of blocking the scan.
      options.Timeout = TimeSpan.FromMinutes(15);

      // This method is a lazy iterator: the query runs only on enumeration, and each object is
      // disposed once the caller moves past it.
      using (var searcher = new ManagementObjectSearcher(scope, query, options))
        using (var managementObjectCollection = searcher.Get())
          foreach (ManagementObject managementObject in managementObjectCollection)
            using (managementObject)
              yield return ConvertToTypeObject(managementObject, selectFields);
    }
  }
}
