/*
 * Values two to four match Windows service start types; Other at zero stands for any other value.
 */
namespace Ralvorix.Service.Domain.SQL_Server.Enums
{
    public enum ServiceStartupType
    {
        Other = 0,
        Automatic = 2,
        Manual = 3,
        Disabled = 4
    }
}
