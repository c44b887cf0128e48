/*
 * Splits a sequence into runs of consecutive elements whose keys match, and yields each run as a
 * grouping in source order. Unlike GroupBy, a key that reappears later starts a new group.
 * Enumeration is lazy and starts over each time GetEnumerator is called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Ralvorix.Service.Utilities.ELinq
{
    public class SliceByImplementation<TKey, TValue> : IEnumerable<IGrouping<TKey, TValue>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEnumerable<TValue> _elements;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Func<TValue, TKey> _keyFunc;

        public SliceByImplementation(IEnumerable<TValue> elements, Func<TValue, TKey> keyFunc)
        {
            _elements = elements;
            _keyFunc = keyFunc;
        }

        public IEnumerator<IGrouping<TKey, TValue>> GetEnumerator()
        {
            // An empty source yields no groups at all.
            if (_elements.Any())
            {
                TValue last = _elements.First();
                TKey lastKey = _keyFunc(last);
                var grouping = new Grouping<TKey, TValue>(lastKey);
                grouping.Add(last);

                foreach (TValue value in _elements.Skip(1))
                {
                    TKey current = _keyFunc(value);
                    // Static object.Equals compares the keys, so null keys are handled. Keys A, A,
                    // B, A give the groups [A, A], [B], [A].
                    if (!Equals(current, lastKey))
                    {
                        yield return grouping;
                        grouping = new Grouping<TKey, TValue>(current);
                        lastKey = current;
                    }
                    grouping.Add(value);
                }
                yield return grouping;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
