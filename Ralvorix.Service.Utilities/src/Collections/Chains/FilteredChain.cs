/*
 * Wraps another chain and drops items the filter matches before they reach it; everything else is
 * forwarded unchanged. The wrapped chain is a new ListChain when none is given. Only AddFirst and
 * AddLast consult the filter, so AddLastDebug stores an item even if it matches.
 */
using Ralvorix.Service.Utilities.Filters;
using System.Collections;
using System.Collections.Generic;

namespace Ralvorix.Service.Utilities.Collections.Chains
{
    public class FilteredChain<T> : IChain<T>
    {
        private readonly IChain<T> _Chain;

        private readonly IFilter<T> _Filter;

        public FilteredChain(IFilter<T> filter, IChain<T> chain = null)
        {
            _Chain = chain ?? new ListChain<T>();
            _Filter = filter;
        }

        public T GetFirst()
        {
            return _Chain.GetFirst();
        }

        public void AddFirst(T obj)
        {
            // The filter acts as a reject test: a match means the item is discarded, not kept.
            if (_Filter.IsMatch(obj))
            {
                return;
            }
            _Chain.AddFirst(obj);
        }

        public void AddLast(T obj)
        {
            if (_Filter.IsMatch(obj))
            {
                return;
            }
            _Chain.AddLast(obj);
        }

        public void AddLastDebug(T obj)
        {
            _Chain.AddLastDebug(obj);
        }

        public void Remove(T obj)
        {
            // Null items are ignored rather than passed on to the wrapped chain.
            if (obj != null)
            {
                _Chain.Remove(obj);
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return _Chain.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
