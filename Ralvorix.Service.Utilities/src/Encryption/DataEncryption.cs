/*
 * Encrypts and decrypts bytes or strings with AES-256 in the provider's default CBC mode and PKCS7
 * padding, deriving both key and IV from one seed. Strings are encoded as UTF-16, and encrypted
 * text is Base64. The parameterless constructor builds its seed with GenerateSeedFromMachine,
 * while the other takes raw key bytes; Dispose releases the provider.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Ralvorix.Service.Utilities.Encryption;

public partial class DataEncryption : IDataEncryption, IDisposable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private static readonly Encoding EncodingType = Encoding.Unicode;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private AesCryptoServiceProvider _cryptoProvider;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private string _seed;

	public DataEncryption()
	{
		GenerateSeedFromMachine();
		CreateNewCrypoProvider(EncodingType.GetBytes(_seed));
	}

	public DataEncryption(byte[] key)
	{
		CreateNewCrypoProvider(key);
	}

	public string Encrypt(string input)
	{
		return Convert.ToBase64String(Encrypt(EncodingType.GetBytes(input)));
	}

	public string Decrypt(string input)
	{
		return EncodingType.GetString(Decrypt(Convert.FromBase64String(input)));
	}

	public byte[] Encrypt(byte[] input)
	{
		using ICryptoTransform cryptoTransform = _cryptoProvider.CreateEncryptor(_cryptoProvider.Key, _cryptoProvider.IV);
		using MemoryStream memoryStream = new MemoryStream();
		using CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
		cryptoStream.Write(input, 0, input.Length);
		cryptoStream.FlushFinalBlock();
		return memoryStream.ToArray();
	}

	public byte[] Decrypt(byte[] input)
	{
		using ICryptoTransform cryptoTransform = _cryptoProvider.CreateDecryptor(_cryptoProvider.Key, _cryptoProvider.IV);
		using MemoryStream memoryStream = new MemoryStream();
		using CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write);
		cryptoStream.Write(input, 0, input.Length);
		// FlushFinalBlock strips the padding here; a wrong key or damaged input throws
		// CryptographicException.
		cryptoStream.FlushFinalBlock();
		return memoryStream.ToArray();
	}

	public void Dispose()
	{
		_cryptoProvider?.Dispose();
	}

	private void CreateNewCrypoProvider(byte[] seed)
	{
		// Example: a 16-character seed string is 32 UTF-16 bytes, the minimum accepted; bytes past
		// the first 32 are ignored.
		if (seed.Length < 32)
		{
			throw new ArgumentException("Seed must have a size of at least 32 bytes.", "seed");
		}
		// The key is the first 32 seed bytes and the IV is the first 16 reversed, so the same seed
		// always gives the same key and IV.
		_cryptoProvider = new AesCryptoServiceProvider
		{
			BlockSize = 128,
			KeySize = 256,
			Key = seed.Take(32).ToArray(),
			IV = seed.Take(16).Reverse().ToArray(),
			Padding = PaddingMode.PKCS7
		};
	}
}
