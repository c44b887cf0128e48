/*
 * Encrypts and decrypts data given either as strings or as byte arrays.
 */
namespace Ralvorix.Service.Utilities.Encryption;

public interface IDataEncryption
{
	string Encrypt(string input);

	string Decrypt(string input);

	byte[] Encrypt(byte[] input);

	byte[] Decrypt(byte[] input);
}
