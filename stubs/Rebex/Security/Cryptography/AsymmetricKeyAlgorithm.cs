// Stand-in for Rebex's algorithm registrations (paid Rebex library). SSH.NET does the
// Curve25519 and Ed25519 work; a registration here lets the Ssh stand-in offer them.
namespace Rebex.Security.Cryptography
{
	public static class AsymmetricKeyAlgorithm
	{
		private static readonly List<Func<string, object>> _factories = new List<Func<string, object>>();

		/// <summary>Adds a factory that makes the algorithm of a name, or returns null for other names.</summary>
		public static void Register(Func<string, object> factory)
		{
			lock (_factories)
				_factories.Add(factory);
		}

		internal static bool IsRegistered(string name)
		{
			lock (_factories)
				return _factories.Any(factory => factory(name) != null);
		}
	}

	/// <summary>Curve25519 key exchange.</summary>
	public sealed class Curve25519
	{
		internal const string AlgorithmName = "curve25519";

		private Curve25519()
		{
		}

		public static Curve25519 Create(string name)
		{
			return string.Equals(name, AlgorithmName, StringComparison.OrdinalIgnoreCase) ? new Curve25519() : null;
		}
	}

	/// <summary>Ed25519 signatures.</summary>
	public sealed class Ed25519
	{
		internal const string AlgorithmName = "ed25519";

		private Ed25519()
		{
		}

		public static Ed25519 Create(string name)
		{
			return string.Equals(name, AlgorithmName, StringComparison.OrdinalIgnoreCase) ? new Ed25519() : null;
		}
	}
}
