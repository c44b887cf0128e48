using System.Collections.Generic;
using System.Dynamic;
using Ralvorix.Service.Domain.DriverScanning;

namespace Ralvorix.Scanning.Windows.Wmi
{
  /// <summary>
  /// Runs a WMI query against a target on behalf of a named scan server.
  /// </summary>
  public interface IWmiScanner
  {
    /// <summary>
    /// Execute WMI query
    /// </summary>
    /// <param name="target">Use username, password and domain if set from <see cref="WmiScanningTarget" /> </param>
    /// <param name="wmiNamespace">Example: root\cimv2</param>
    /// <param name="wmiClass">The WMI class to scan for</param>
    /// <param name="selectFields">(Optional) The fields to be returned by the WMI scan - '*' for all</param>
    /// <returns>Data, dynamic object usable as: result.FieldName.ToString();</returns>
    IEnumerable<ExpandoObject> GetWmi(string scanServerName, WmiScanningTarget target, string wmiNamespace, string wmiClass, string[] selectFields);
  }
}
