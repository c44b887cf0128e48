/*
 * Keeps bytes in a growable list; Dispose calls Flush first and then drops the list, so any later
 * use finds it null.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ByteBuffer : IByteBuffer, IDisposable
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private List<byte> _bytes = new List<byte>();
	public ByteBuffer() { }
	public void Dispose()
	{
		Flush();
		_bytes = null;
	}
}
