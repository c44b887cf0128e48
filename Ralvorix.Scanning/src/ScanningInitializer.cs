/*
 * Registers the Rebex license, then its optional elliptic-curve algorithms.
 */
namespace Ralvorix.Scanning
{
    public class ScanningInitializer
    {
	    public static void Initialize()
	    {
		    RebexConfig.InitializeRebexLicense();
		    RebexConfig.InitializeRebexEllipticCurveCryptography();
	    }
	}
}
