/*
 * Node holding a UIntPtr; it passes 20 to its base, the code TypeCodes gives UIntPtr.
 */
using System;





internal sealed class NativeUIntNode : df
{
	private UIntPtr _value;

	public NativeUIntNode()
		: base(20)
	{
	}
}
