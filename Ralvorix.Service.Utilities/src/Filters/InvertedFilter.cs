/*
 * Filter that wraps another filter and returns the opposite of its IsMatch result for each object.
 */
namespace Ralvorix.Service.Utilities.Filters;

public class InvertedFilter<T> : IFilter<T> {
    private readonly IFilter<T> _internalFilter;
    public InvertedFilter(IFilter<T> internalFilter)
    {
        this._internalFilter = internalFilter;
    }


    public bool IsMatch(T obj) => !_internalFilter.IsMatch(obj);
}
