/*
 * Severity levels ordered from None at zero to Critical at four.
 */
namespace Ralvorix.Service.Domain.Recognition
{
    public enum RiskInsightSeverity
    {
        None = 0,
        Low = 1,
        Medium = 2,
        High = 3,
        Critical = 4
    }
}
