/*
 * Adds no members to AssetTypeScanningTarget and is kept out of Entity Framework mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    [NotMapped]
    public class AssetGroupScanningTarget : AssetTypeScanningTarget
    {
        public AssetGroupScanningTarget() : base()
        {
        }
    }
}
