/*
 * Filter kinds None, Ou and Device, numbered 0, 1 and 2.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum ChromeOsFilterType
    {
        None,Ou,Device
    }
}
