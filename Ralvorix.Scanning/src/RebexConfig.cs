/*
 * Registers the Rebex license. Unless the DeleteRebexEllipticCurveCryptography setting holds a
 * value other than NotAvailable, it also adds Curve25519 and Ed25519 to Rebex's asymmetric key
 * algorithms.
 */
using Rebex.Licensing;
using Rebex;
using Ralvorix.Model.Global;
using System.Configuration;
using Rebex.Security.Cryptography;
using Rebex.Net;

namespace Ralvorix.Scanning
{
	public static class RebexConfig
	{
		public static void InitializeRebexLicense()
		{
			Module.RegisterStringEnhanced(GeneralGlobals.RebexLicense, "<LICENSE_PASSPHRASE>");
		}

		public static void InitializeRebexEllipticCurveCryptography()
		{
			if (ConfigurationManager.AppSettings["DeleteRebexEllipticCurveCryptography"] == null || ConfigurationManager.AppSettings["DeleteRebexEllipticCurveCryptography"] == GeneralGlobals.NotAvailable)
			{
				AsymmetricKeyAlgorithm.Register(name => Curve25519.Create(name));
				AsymmetricKeyAlgorithm.Register(name => Ed25519.Create(name));
			}
		}
	}
}
