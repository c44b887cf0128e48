/*
 * Fetch scopes numbered NoChildren 0, Assets 1 and Full 2.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum FetchType
    {
        NoChildren,
        Assets,
        Full
    }
}
