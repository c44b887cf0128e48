/*
 * Role of a scanning server: zero is primary, one is secondary.
 */
namespace Ralvorix.Service.Domain.Lec.Enums
{
    public enum ScanServerRole
    {
        Primary = 0,
        Secondary = 1
    }
}
