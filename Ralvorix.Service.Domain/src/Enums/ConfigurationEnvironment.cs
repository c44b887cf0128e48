/*
 * Environments are pinned to 0 through 4; AllEnvironments is zero and so the default for an unset
 * value.
 */
namespace Ralvorix.Service.Domain.Enums
{
    /// <summary>
    /// Configuration environment
    /// </summary>
    public enum ConfigurationEnvironment
    {
        #pragma warning disable CS1591
        AllEnvironments = 0,
        Production = 1,
        Staging = 2,
        Acceptance = 3,
        Development = 4
        #pragma warning restore CS1591
    }
}
