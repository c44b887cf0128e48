/*
 * Pairs items from two sequences by position into tuples, stopping as soon as either runs out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.ELinq;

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
		IEnumerator<TLeft> left = _leftSequence.GetEnumerator();
		IEnumerator<TRight> right = _rightSequence.GetEnumerator();
		// Left is advanced before right, so with lengths 3 and 2 the left enumerator moves onto
		// its third item before the loop ends after two tuples.
		while (left.MoveNext() && right.MoveNext())
		{
			yield return Tuple.Create(left.Current, right.Current);
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
