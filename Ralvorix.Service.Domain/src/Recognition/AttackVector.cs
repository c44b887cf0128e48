namespace Ralvorix.Service.Domain.Recognition
{
    /// <summary>
    /// List of attack vectors for Vulnerability date classified by NIST here: https://nvd.nist.gov/vuln-metrics/cvss
    /// </summary>
    public enum AttackVector
    {
        /// <summary>
        /// Adjacent_Network is kept apart from Adjacent.
        /// </summary>
        None,
        Network,
        Local,
        Adjacent,
        Physical,
        /// <summary>
        /// Keep this member even though it maps to Network.
        /// </summary>
        Adjacent_Network // Re-categorized as Network in NRR Business mapping.
    }
}
