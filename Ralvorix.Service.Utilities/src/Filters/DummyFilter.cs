/*
 * Filter that returns, for every object, the fixed result given at construction.
 */
namespace Ralvorix.Service.Utilities.Filters;

public class DummyFilter<T> : IFilter<T> {
    private readonly bool _result;
    public DummyFilter(bool result) {
        _result = result;
    }

    public bool IsMatch(T obj) => _result;
}
