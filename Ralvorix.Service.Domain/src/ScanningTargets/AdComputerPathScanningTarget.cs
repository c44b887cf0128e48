/*
 * Reuses WindowsComputerBaseScanningTarget unchanged under its own type; NotMapped keeps Entity
 * Framework from mapping this class.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    [NotMapped]
    public class AdComputerPathScanningTarget : WindowsComputerBaseScanningTarget
    {
        public AdComputerPathScanningTarget() : base()
        {
        }
    }
}
