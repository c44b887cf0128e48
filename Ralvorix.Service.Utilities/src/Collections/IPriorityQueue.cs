/*
 * An enumerable queue of T where each item is enqueued with an int priority.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.Collections
{
    public interface IPriorityQueue<T> : IEnumerable<T>
    {
        int Count { get; }

        void Enqueue(T obj, int priority);

        T Dequeue();

        void Clear();
    }
}
