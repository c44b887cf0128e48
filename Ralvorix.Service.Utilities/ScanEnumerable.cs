/*
 * Lazily maps each source item through a selector that also receives a running long index,
 * counting up from a chosen start value.
 */
using System;
using System.Collections;
using System.Collections.Generic;

internal sealed class ScanEnumerable<TSource, TResult> : IEnumerable<TResult>
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly IEnumerable<TSource> _source;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private long _index;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly Func<long, TSource, TResult> _selector;
	public ScanEnumerable(IEnumerable<TSource> source, long startIndex, Func<long, TSource, TResult> selector)
	{
		_source = source;
		_index = startIndex;
		_selector = selector;
	}
	public IEnumerator<TResult> GetEnumerator()
	{
		// Each enumeration keeps its own index, starting from the start index. With
		// start 5 and three items, every pass gives 5, 6, 7.
		long index = _index;
		foreach (TSource item in _source)
		{
			// Post-increment passes the current index and then advances it. Nothing runs until
			// enumeration begins, and each pass enumerates the source again.
			yield return _selector(index++, item);
		}
	}
	IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
