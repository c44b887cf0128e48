/*
 * Windows-only scan definition that lists logical disks through a WMI query and returns the rows
 * as a ScanResult tagged with the section given at construction.
 */
using System.Collections.Generic;
using Ralvorix.Echo.Client.Application;
using Ralvorix.Echo.Client.BL.OsDetection;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.BL.Scanning.Global
{
    public class DiskScanDefinitionWindows : ScanDefinition
    {
        public DiskScanDefinitionWindows(Section scanSection) : base(OperatingSystemFamily.Windows, scanSection)
        {
        }

        public override ScanResult Scan(OperatingSystemVersion version)
        {
            // Asks the root\cimv2 namespace only for the Win32_LogicalDisk columns named in the
            // select list, so a column left out of the query will not be in the results.
            List<ScanCollection> results = WMI.GetWMI(null, ScanSection, "root\\cimv2",
                "select Caption,Compressed,Description,DeviceID,DriveType,FileSystem,Freespace,Size,Volumename,Volumeserialnumber FROM Win32_LogicalDisk",
                true);
            return new ScanResult
            {
                ScanSection = ScanSection,
                Items = results
            };
        }
    }
}
