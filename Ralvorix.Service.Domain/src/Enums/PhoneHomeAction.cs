/*
 * Actions start at Install = 1, so Uninstall is 3.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum PhoneHomeAction
    {
        Install = 1,
        Update,
        Uninstall
    }
}
