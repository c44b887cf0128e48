/*
 * Read-only integer id shared by every implementing entity.
 */
namespace Ralvorix.Service.Domain
{
    public interface IEntity
    {
        int Id { get; }
    }
}
