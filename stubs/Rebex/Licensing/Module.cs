// Stand-in for Rebex's licence registration (paid Rebex library). It grants nothing: the key
// is accepted and not kept, and no licence is made.
namespace Rebex.Licensing
{
	public static class Module
	{
		public static void RegisterStringEnhanced(string licenseKey, string passphrase)
		{
		}
	}
}
