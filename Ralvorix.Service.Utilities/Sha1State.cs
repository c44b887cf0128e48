internal sealed partial class Sha1State
{
	private byte[] _buffer;
	
	private int _bufferOffset;
	
	private long _byteCount;
	
	private uint _h1;
	
	private uint _h2;
	
	private uint _h3;
	
	private uint _h4;
	
	private uint _h5;
	
	private int _wordOffset;
	
	/// <summary>
	/// The field initializer allocates eighty entries before either constructor body runs.
	/// </summary>
	private uint[] _words = new uint[80];
	public Sha1State()
	{
		// Only this constructor allocates the four-byte buffer directly, and it does so before
		// calling kz.
		_buffer = new byte[4];
		kz();
	}
	public Sha1State(Sha1State other)
	{
		ku(other);
	}
}
