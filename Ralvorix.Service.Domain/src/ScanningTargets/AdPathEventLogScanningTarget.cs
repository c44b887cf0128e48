/*
 * Adds nothing to BaseEventLogScanningTarget and is kept out of Entity Framework mapping.
 */
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.ScanningTargets
{
    [NotMapped]
    public class AdPathEventLogScanningTarget : BaseEventLogScanningTarget
    {
        public AdPathEventLogScanningTarget()
        {
        }

        /// <summary>
        /// Passes the server to the base constructor, which throws ArgumentNullException on null.
        /// </summary>
        public AdPathEventLogScanningTarget(AsServer scanningServer) : base(scanningServer)
        {
        }
    }
}
