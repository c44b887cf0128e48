/*
 * Links one asset to one risk insight by id, with a UTC change time.
 */
namespace Ralvorix.Service.Domain.Recognition;

public class RiskInsightDevice
{
    public int RiskInsightDeviceId { get; set; }
    public int AssetId { get; set; }
    public int RiskInsightId { get; set; }
    public DateTime LastChangedUtc { get; set; }
}
