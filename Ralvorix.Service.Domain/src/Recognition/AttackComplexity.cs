namespace Ralvorix.Service.Domain.Recognition
{
    /// <summary>
    /// Attack complexity of a RiskInsight. No code names a member.
    /// </summary>
    public enum AttackComplexity
    {
    }
}
