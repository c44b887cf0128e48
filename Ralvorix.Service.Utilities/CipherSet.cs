/*
 * Builds five symmetric algorithms whose keys and IVs are all drawn from one deriveBytes object
 * made from the password and salt. The seed constructor passes vm(seed) as the salt.
 */
using System.Text;


internal abstract partial class CipherSet
{
	private readonly System.Security.Cryptography.SymmetricAlgorithm[] _algorithms;
	public CipherSet(byte[] password, long seed)
		: this(password, vm(seed))
	{
	}
	public CipherSet(byte[] password, byte[] salt)
	{
		bn deriveBytes = new bn(password, salt, 1);
		System.Security.Cryptography.SymmetricAlgorithm[] algorithms = new System.Security.Cryptography.SymmetricAlgorithm[5];
		for (int i = 0; i < 5; i++)
		{
			cr algorithm = new cr(new System.Security.Cryptography.SymmetricAlgorithm[]
			{
				new bq()
			});
			// Sizes are in bits, so they are divided by eight to get bytes; a 256-bit key takes
			// 32. The key is drawn before the IV, and slots are filled in order.
			algorithm.Key = deriveBytes.GetBytes(algorithm.KeySize / 8);
			algorithm.IV = deriveBytes.GetBytes(algorithm.aid() / 8);
			algorithms[i] = algorithm;
		}
		_algorithms = algorithms;
	}
}
