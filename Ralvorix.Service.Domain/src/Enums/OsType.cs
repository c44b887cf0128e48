/*
 * Operating systems pinned to 1 through 3; zero names none.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum OsType
    {
#pragma warning disable CS1591
        Windows = 1,
        MacOs = 2,
        Linux = 3
#pragma warning restore CS1591
    }
}
