/*
 * Cached items expose an Id of comparable type K that serves as their key.
 */
using System;

namespace Ralvorix.Service.Utilities.Caching
{
    public interface ICachedData<out K> where K : IComparable<K>
    {
        K Id { get; }
    }
}
