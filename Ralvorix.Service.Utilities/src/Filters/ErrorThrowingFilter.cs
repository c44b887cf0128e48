/*
 * Filter whose IsMatch always throws the one exception instance it was given, or a plain Exception
 * by default.
 */
using System;

namespace Ralvorix.Service.Utilities.Filters;

public class ErrorThrowingFilter<T> : IFilter<T> {
    private readonly Exception _result;
    public ErrorThrowingFilter() : this(new Exception()) { }
    public ErrorThrowingFilter(Exception result) {
        _result = result;
    }

    public bool IsMatch(T obj) => throw _result;
}
