/*
 * Tests whether an object matches; T is contravariant, so a filter of a base type also serves
 * derived types.
 */
namespace Ralvorix.Service.Utilities.Filters;

public interface IFilter<in T>
{
    bool IsMatch(T obj);
}
