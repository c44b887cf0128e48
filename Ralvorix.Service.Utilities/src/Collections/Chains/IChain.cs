/*
 * An enumerable sequence of T that can be read at its front, extended at either end, and removed
 * from.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.Collections.Chains
{
    public interface IChain<T> : IEnumerable<T>
    {
        T GetFirst();

        void AddFirst(T obj);

        void AddLast(T obj);

        void AddLastDebug(T obj);

        void Remove(T obj);
    }
}
