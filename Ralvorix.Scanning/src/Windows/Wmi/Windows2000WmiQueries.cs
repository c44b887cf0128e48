/*
 * Supplies WQL queries for a scan: each override passes a WMI namespace, a query string and a
 * section tag to WmiScanner.GetWmiToScanCollection and returns that call's list of ScanCollection
 * results unchanged. Computer names are escaped with WmiUtils.EscapeWqlString before being quoted
 * in a WHERE clause.
 */
using System.Collections.Generic;
using Ralvorix.Scanning.Windows.Wmi.Enums;
using Ralvorix.Scanning.Windows.Wmi.Models;
using Ralvorix.Service.Utilities.Wmi;

namespace Ralvorix.Scanning.Windows.Wmi
{
    public class Windows2000WmiQueries : WmiQueries
    {
        /// <summary>
        /// The scanner is handed to the base class, and the overrides reach it through the
        /// inherited WmiScanner member.
        /// </summary>
        public Windows2000WmiQueries(WmiScanner wmiScanner) : base(wmiScanner) { }

        public override List<ScanCollection> GetProcess()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * From Win32_Process", WmiSection.PROCESS, true);
        }

        public override List<ScanCollection> GetNetwork()
        {
            // Only adapters with both an address and a subnet set are returned, which leaves out
            // adapters with no IP configuration.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2,
                "Select * From Win32_NetworkAdapterConfiguration Where IPAddress <> NULL And IPSubnet <> NULL", WmiSection.NETWORK, true);
        }

        public override List<ScanCollection> GetBios()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * From Win32_BIOS", WmiSection.BIOS, true);
        }

        public override List<ScanCollection> GetUsers(string computerName)
        {
            // Matching Domain to the computer name together with LocalAccount keeps the accounts
            // defined on that machine rather than domain accounts.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2,
                "Select Domain,Name From Win32_UserAccount Where Domain = '" + WmiUtils.EscapeWqlString(computerName) + "' And LocalAccount = True", WmiSection.USERS, true);
        }

        public override List<ScanCollection> GetOsRecovery()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2,
                "Select AutoReboot, MaximumOverwrite From Win32_OSRecoveryConfiguration", WmiSection.OSRECOVERY, true);
        }

        public override List<ScanCollection> GetPrinters()
        {
            // The bare boolean property Network in the WHERE clause keeps only network printers.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2,
                "Select * From Win32_Printer Where Network", WmiSection.PRINTERS, true);
        }

        public override List<ScanCollection> GetGroups(string computerName)
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2,
                "Select Caption From Win32_Group Where Domain = '" + WmiUtils.EscapeWqlString(computerName) + "' And LocalAccount = True", WmiSection.GROUPS, true);
        }

        public override List<ScanCollection> GetCompSystem()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * From Win32_ComputerSystem", WmiSection.COMPSYSTEM, true);
        }

        public override List<ScanCollection> GetOs()
        {
            // All operating system entries are returned.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.CimV2, "Select * From Win32_OperatingSystem", WmiSection.OS, true);
        }

        public override List<ScanCollection> GetSqlServerServices()
        {
            // Both SQL Server queries share the UNKNOWN section tag, so the section alone does not
            // tell their results apart.
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.SqlServer2000, "Select * From SqlService", WmiSection.UNKNOWN, true);
        }

        public override List<ScanCollection> GetSqlServerDatabases()
        {
            return WmiScanner.GetWmiToScanCollection(WmiSubKeys.SqlServer2000, "Select * From SqlDatabase", WmiSection.UNKNOWN, true);
        }
    }
}
