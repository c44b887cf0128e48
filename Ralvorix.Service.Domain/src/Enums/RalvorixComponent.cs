/*
 * Components numbered 0 to 4 in declared order, so reordering members changes their values.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum RalvorixComponent
    {
        #pragma warning disable CS1591
        Service,
        Website,
        AutoUpdater,
        Lec,
        ResourceManager
        #pragma warning restore CS1591
    }
}
