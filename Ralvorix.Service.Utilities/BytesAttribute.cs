/*
 * Attribute that carries a byte array and can be placed once on a class, field, property,
 * parameter, event, generic parameter or return value. The single-byte constructor wraps its value
 * in a one-element array.
 */
using System;





[AttributeUsage(AttributeTargets.Class | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.GenericParameter | AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = false)]
[cu]
internal sealed class BytesAttribute : System.Attribute
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public readonly byte[] Data;
	public BytesAttribute(byte value)
	{
		Data = new byte[] { value };
	}
	public BytesAttribute(byte[] data)
	{
		// Stores the caller's array reference, so later changes to that array show through Data,
		// and a null argument leaves Data null.
		Data = data;
	}
}
