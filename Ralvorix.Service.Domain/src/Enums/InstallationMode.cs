/*
 * Installation modes; None is -1, so Classic is 0, the type's default value.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum InstallationMode
    {
        None = -1,
        Classic,
        Dual,
        CloudNative,
        CloudFirst
    }
}
