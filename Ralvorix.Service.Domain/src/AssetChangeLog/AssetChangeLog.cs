/*
 * Holds one change log entry linking an asset id and field id to a changer id and an optional
 * time.
 */
namespace Ralvorix.Service.Domain.AssetChangeLog;

public class AssetChangeLog
{
    public AssetChangeLog()
    {
    }


        public int AssetChangeLogId { get; set; }

        public int AssetId { get; set; }

        public int FieldId { get; set; }

        public int ChangedBy { get; set; }

        public DateTime? ChangedAt { get; set; }
}
