/*
 * Selects an Office 365 cloud environment; None (0) is the default value.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public enum ExchangeEnvironmentName
    {
        None = 0,
        O365Default = 1,
        O365USGovDoD = 2,
        O365USGovGCCHigh = 3,
        O365GermanyCloud = 4,
        O365China = 5
    }
}
