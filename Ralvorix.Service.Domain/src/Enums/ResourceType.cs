/*
 * A single resource kind, Monitor, pinned to 0 and so the default.
 */
namespace Ralvorix.Service.Domain.Enums
{
    public enum ResourceType
    {
        Monitor = 0
    }
}
