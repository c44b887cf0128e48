/*
 * A NotMapped Windows computer target that adds nothing; its server constructor reuses the base
 * null check and ServerName copy.
 */
using Ralvorix.Service.Domain.ScanSchedules;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets;

[NotMapped]
public class WindowsComputerScanningTarget : WindowsComputerBaseScanningTarget
{
    public WindowsComputerScanningTarget()
    {

    }

    public WindowsComputerScanningTarget(AsServer scanningServer) : base(scanningServer)
    {
    }
}
