/*
 * Marks entities whose identifier is a read-only 64-bit long Id.
 */
namespace Ralvorix.Service.Domain.Interfaces
{
    public interface IBigEntity
    {
        long Id { get; }
    }
}
