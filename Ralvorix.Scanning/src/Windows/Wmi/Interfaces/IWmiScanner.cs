/*
 * Contract for one WMI query: a class in a namespace on a server, limited to the given fields and
 * returned as dictionaries.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.DriverScanning;
using Ralvorix.Service.Utilities.Wmi;

namespace Ralvorix.Scanning.Windows.Wmi.Interfaces
{
    public interface IWmiScanner
    {
        IEnumerable<WmiResultDictionary> GetWmi(string scanServerName, WmiScanningTarget target, string wmiNamespace,
            string wmiClass, string[] selectFields);
    }
}
