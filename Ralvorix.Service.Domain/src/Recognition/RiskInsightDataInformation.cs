/*
 * Holds per-category risk insight counts, a total and the last UTC sync time; the total is a
 * stored value and is not computed from the four counts.
 */
namespace Ralvorix.Service.Domain.Recognition;

public class RiskInsightDataInformation
{
    public int RiskInsightDataInformationId { get; set; }
    public int SoftwareRiskInsights { get; set; }
    public int FirmwareRiskInsights { get; set; }
    public int OperatingSystemRiskInsights { get; set; }
    public int HardwareRiskInsights { get; set; }
    public int TotalRiskInsights { get; set; }
    public DateTime LastSyncedUtc { get; set; }
}
