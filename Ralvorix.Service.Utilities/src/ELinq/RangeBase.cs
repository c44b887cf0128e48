/*
 * Abstract base for stepped ranges: subclasses supply Next to advance and Contains to test
 * membership, and enumeration yields values from Start until Contains first returns false.
 */
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace Ralvorix.Service.Utilities.ELinq;

public abstract class RangeBase<T> : IEnumerable<T>
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private T _start;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private T _end;

	public T Start
	{
		get
		{
			return _start;
		}
		set
		{
			_start = value;
		}
	}

	public T End
	{
		get
		{
			return _end;
		}
		set
		{
			_end = value;
		}
	}

	protected abstract T Next(T current);

	public abstract bool Contains(T item);

	protected RangeBase(T start, T end)
	{
		Start = start;
		End = end;
	}

	public IEnumerator<T> GetEnumerator()
	{
		// If Start itself fails Contains, nothing is yielded.
		for (T i = Start; Contains(i); i = Next(i))
		{
			yield return i;
		}
	}

	IEnumerator IEnumerable.GetEnumerator()
	{
		return GetEnumerator();
	}
}
