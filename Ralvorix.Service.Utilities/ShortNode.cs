/// <summary>
/// Node holding a short; it passes 26 to its base, the code TypeCodes gives short.
/// </summary>
internal sealed class ShortNode : df
{
	private short _value;

	public ShortNode()
		: base(26)
	{
	}
}
