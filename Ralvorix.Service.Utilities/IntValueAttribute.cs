/*
 * Holds one integer in Value. It is allowed once per module and is not inherited.
 */
using System;





[AttributeUsage(AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
[cu]
internal sealed class IntValueAttribute : System.Attribute
{
	[System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
	public readonly int Value;
	public IntValueAttribute(int value)
	{
		Value = value;
	}
}
