/*
 * Byte buffer over an array, tracking origin, position, length and capacity. The capacity
 * constructor makes an empty array that is writable and can expand. The whole-array constructor
 * wraps the caller's array as already full. The index/count constructor wraps a slice that cannot
 * expand.
 */
using System;

internal sealed class MemoryBuffer : ec, IDisposable
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private byte[] _buffer;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int _origin;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int _position;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int _length;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private int _capacity;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool _expandable;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool _writable;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool _isOpen;
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	private bool _exposable;
	public MemoryBuffer() : this(0) { }
	public MemoryBuffer(int capacity) {
		// Zero is allowed and gives an empty array; the parameterless constructor relies on this.
		if (capacity < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		_buffer = new byte[capacity];
		_capacity = capacity;
		_expandable = true;
		_writable = true;
		_origin = 0;
		_isOpen = true;
	}
	public MemoryBuffer(byte[] buffer) : this(buffer, true) { }
	public MemoryBuffer(byte[] buffer, bool writable)
	{
		if (buffer == null) {
			throw new System.ArgumentNullException();
		}
		_buffer = buffer;
		// The wrapped array counts as full: length equals capacity. _expandable is not set here,
		// so it keeps its default of false.
		_length = _capacity = buffer.Length;
		_writable = writable;
		_origin = 0;
		_isOpen = true;
	}
	public MemoryBuffer(byte[] buffer, int index, int count) : this(buffer, index, count, true) { }
	public MemoryBuffer(byte[] buffer, int index, int count, bool writable) {
		if (buffer == null) {
			throw new System.ArgumentNullException();
		}
		if (index < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		if (count < 0) {
			throw new System.ArgumentOutOfRangeException();
		}
		// Rejects a slice that runs past the end of the array. Subtracting avoids the overflow
		// that index + count could hit, and once the check passes, the sum below fits.
		if (buffer.Length - index < count) {
			throw new System.ArgumentException();
		}
		_buffer = buffer;
		// Position starts at the slice start, and capacity is an end offset rather than a size.
		// With index 4 and count 10 on a 20-byte array, origin and position are 4 and length and
		// capacity are 14.
		_origin = _position = index;
		_length = _capacity = index + count;
		_writable = writable;
		_expandable = false;
		_isOpen = true;
	}
}
