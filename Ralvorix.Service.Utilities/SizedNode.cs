/// <summary>
/// Abstract node that passes a size chosen by its caller straight to its base.
/// </summary>
internal abstract class SizedNode : df
{
	public SizedNode(int size)
		: base(size)
	{
	}
}
