using System;
using System.Linq;
using System.Security.Cryptography;

namespace Ralvorix.Service.Utilities.Encryption;

public partial class DataEncryption
{
	/// <summary>
	/// The seed is bound to this machine: the SHA-256 of its name, as 64 hex characters, so the
	/// default key reads back what this machine wrote.
	/// </summary>
	private void GenerateSeedFromMachine()
	{
		using var sha = SHA256.Create();
		_seed = string.Concat(sha.ComputeHash(EncodingType.GetBytes(Environment.MachineName)).Select(b => b.ToString("x2")));
	}
}
