/*
 * Describes one risk insight: a CVE with its attack vector, complexity and CPE type, plus the
 * RiskInsightDevice rows linking it to affected assets.
 */
using Ralvorix.Service.BL.Recognition;
using Ralvorix.Service.SA.Recognition.Dtos.RiskInsight;

namespace Ralvorix.Service.Domain.Recognition;

public class RiskInsight
{
    public int RiskInsightId { get; set; }
    public AttackVector AttackVector { get; set; }
    public AttackComplexity AttackComplexity { get; set; }
    public CpeType CPEType { get; set; }
    public string CVE { get; set; }
    /// <summary>
    /// Defaults to High unless a caller sets another severity.
    /// </summary>
    public RiskInsightSeverity Severity { get; set; } = RiskInsightSeverity.High;
    public List<RiskInsightDevice> RiskInsightDevices { get; set; } = new List<RiskInsightDevice>();
}
