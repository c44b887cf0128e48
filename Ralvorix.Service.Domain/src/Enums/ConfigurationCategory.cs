/*
 * A single category, LEC, pinned to 1; zero names none.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum ConfigurationCategory
    {
#pragma warning disable CS1591
        LEC = 1
#pragma warning restore CS1591
    }
}
