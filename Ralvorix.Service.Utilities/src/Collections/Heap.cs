using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.Collections
{
    public interface IHeap<K, V>
    {
        void Add(K key, V value);
        V PeekValue();
        V PopValue();
        /// <summary>
        /// Null when the heap is empty, as the nullable return allows.
        /// </summary>
        KeyValuePair<K, V>? Pop();
        KeyValuePair<K, V>? Peek();
    }
}
