/*
 * Stores items in a List, front to back in chain order. AddFirst inserts at index 0, which shifts
 * every existing element, and AddLast appends. The List field is protected so that subclasses can
 * change how items are added.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Service.Utilities.Collections.Chains
{
    public class ListChain<T> : IChain<T>
    {
        protected readonly List<T> List = new List<T>();

        public T GetFirst()
        {
            // Returns default(T) when the chain is empty, so an empty chain and a stored null or
            // zero look the same.
            return List.FirstOrDefault();
        }

        public virtual void AddFirst(T obj)
        {
            List.Insert(0, obj);
        }

        public virtual void AddLast(T obj)
        {
            List.Add(obj);
        }

        public void Remove(T obj)
        {
            if (obj != null)
            {
                // List.Remove deletes only the first equal element, so duplicates survive one
                // call.
                List.Remove(obj);
            }
        }

        public void AddLastDebug(T obj)
        {
            List.Add(obj);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return List.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
