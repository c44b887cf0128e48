/*
 * An event log scanning target for a Windows computer, marked NotMapped, whose two constructors
 * only pass through to BaseEventLogScanningTarget.
 */
using Ralvorix.Service.Domain.ScanSchedules;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets;

[NotMapped]
public class WindowsComputerEventLogScanningTarget : BaseEventLogScanningTarget
{
    public WindowsComputerEventLogScanningTarget()
    {
    }

    public WindowsComputerEventLogScanningTarget(AsServer scanningServer) : base(scanningServer)
    {
    }
}
