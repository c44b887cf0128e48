/// <summary>
/// Node holding a byte; it passes 12 to its base, which is the code TypeCodes gives byte.
/// </summary>
internal sealed class ByteNode : df
{
	private byte _value;

	public ByteNode()
		: base(12)
	{
	}
}
