/*
 * Base class for scan definitions: each one is bound to one operating system family and one result
 * section, decides through CanScan whether it applies, and produces its result through Scan.
 */
using Ralvorix.Echo.Client.Application;
using Ralvorix.Echo.Client.BL.OsDetection;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.BL.Scanning.Global
{
    public abstract class ScanDefinition
    {
        public OperatingSystemFamily OperatingSystemFamily { get; }
        public Section ScanSection { get; }

        protected ScanDefinition(OperatingSystemFamily operatingSystemFamily, Section scanSection)
        {
            OperatingSystemFamily = operatingSystemFamily;
            ScanSection = scanSection;
        }

        public virtual bool CanScan(OperatingSystemVersion version, Licence license)
        {
            // Both tests must pass; because && short-circuits, IsValid is not called when the
            // family differs. Subclasses may override this test.
            return version.Os == OperatingSystemFamily && license.IsValid();
        }

        public abstract ScanResult Scan(OperatingSystemVersion version);
    }
}
