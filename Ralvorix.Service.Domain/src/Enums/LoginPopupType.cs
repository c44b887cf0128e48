/*
 * A single popup type pinned to 1; zero names none.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum LoginPopupType
    {
        OneTimeOnePerson = 1
    }
}
