/*
 * Captures the left and right sequences, the left key selector and a join provider. When Equals is
 * called with a right key selector, it hands all of these to the provider's CreateJoin and returns
 * its pairs of left and right items.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Utilities.ELinq;

internal struct PartialJoin<TLeft, TRight, TKey> : IPartialJoinWithLeftKey<TLeft, TRight, TKey>
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly IEnumerable<TLeft> _left;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly IEnumerable<TRight> _right;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly Func<TLeft, TKey> _leftKeySelector;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly IJoinProvider _provider;
	public PartialJoin(IEnumerable<TLeft> left, IEnumerable<TRight> right, Func<TLeft, TKey> leftKeySelector, IJoinProvider provider)
	{
		_left = left;
		_right = right;
		_leftKeySelector = leftKeySelector;
		_provider = provider;
	}
	/// <summary>
	/// This Equals takes a selector and returns the provider's join result; it has nothing to do
	/// with object equality. Copies of this struct share the same captured references.
	/// </summary>
	public IEnumerable<Tuple<TLeft, TRight>> Equals(Func<TRight, TKey> rightKeySelector) => _provider.CreateJoin(_left, _right, _leftKeySelector, rightKeySelector);
}
