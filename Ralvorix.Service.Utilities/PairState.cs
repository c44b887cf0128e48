/// <summary>
/// ByteProvider subclass with two int fields, both zero after construction.
/// </summary>
internal sealed class PairState : ByteProvider
{
	private int _first;
	
	private int _second;
	public PairState()
	{
	}
}
