/*
 * Closes ScanningTargetCredential over AzureAdScanningTarget; every member comes from the base
 * class.
 */
using Ralvorix.Service.Domain.AzureAd;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
	public class AzureAdScanningTargetCredential : ScanningTargetCredential<AzureAdScanningTarget>
	{
	}
}
