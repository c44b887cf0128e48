/*
 * Pairs the elements of two sequences by position into tuples, and stops as soon as either one
 * runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.ELinq
{
    public class ZipImplementation<TLeft, TRight> : IEnumerable<Tuple<TLeft, TRight>>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEnumerable<TLeft> _leftSequence;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IEnumerable<TRight> _rightSequence;

        public ZipImplementation(IEnumerable<TLeft> leftSequence, IEnumerable<TRight> rightSequence)
        {
            _leftSequence = leftSequence;
            _rightSequence = rightSequence;
        }

        public IEnumerator<Tuple<TLeft, TRight>> GetEnumerator()
        {
            // Each enumeration opens fresh enumerators on both sources.
            IEnumerator<TLeft> eLeft = _leftSequence.GetEnumerator();
            IEnumerator<TRight> eRight = _rightSequence.GetEnumerator();

            // The left side is advanced first, so when the left sequence is longer, one extra
            // element is read and dropped. [1,2,3] with [a,b] gives (1,a), (2,b).
            while (eLeft.MoveNext() && eRight.MoveNext())
            {
                yield return Tuple.Create(eLeft.Current, eRight.Current);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
