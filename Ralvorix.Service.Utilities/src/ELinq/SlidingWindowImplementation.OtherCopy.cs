/*
 * Yields every run of subsetSize consecutive elements as a separate list, moving forward one
 * element at a time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.ELinq
{
    public class SlidingWindowImplementation<T> : IEnumerable<IEnumerable<T>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEnumerable<T> _list;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _subsetSize;

        public SlidingWindowImplementation(IEnumerable<T> list, int subsetSize)
        {
            // A size of zero or less is rejected when the object is built, not when it is
            // enumerated.
            if (subsetSize <= 0) throw new ArgumentOutOfRangeException("subsetSize", "subsetSize should be bigger than zero.");
            _list = list;
            _subsetSize = subsetSize;
        }

        public IEnumerator<IEnumerable<T>> GetEnumerator()
        {
            var subset = new List<T>(_subsetSize);
            using (var e = _list.GetEnumerator())
            {
                while (e.MoveNext())
                {
                    T current = e.Current;
                    subset.Add(current);
                    // With size 3 over 1..5 this yields [1,2,3], [2,3,4], [3,4,5]. A source
                    // shorter than the size yields nothing.
                    if (subset.Count == _subsetSize)
                    {
                        // A copy is handed out because the buffer is changed right after.
                        yield return new List<T>(subset);

                        subset.RemoveAt(0);
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
