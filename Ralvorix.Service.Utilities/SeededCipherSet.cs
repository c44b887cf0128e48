/*
 * Concrete CipherSet that only forwards a password and a long seed to its base.
 */
using System.Security.Cryptography;

internal sealed class SeededCipherSet : CipherSet
{
	public SeededCipherSet(byte[] password, long seed) : base(password, seed) { }
}
