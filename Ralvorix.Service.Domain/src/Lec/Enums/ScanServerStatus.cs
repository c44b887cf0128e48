/*
 * Scanning server states. Each value carries readable text in a Description attribute; for
 * example, Successful reads "Successful scan".
 */
using System.ComponentModel;

namespace Ralvorix.Service.Domain.Lec.Enums
{
    public enum ScanServerStatus
    {
        [Description("Scanning")]
        Scanning = 0,
        [Description("Errors")]
        Errors = 1,
        [Description("Successful scan")]
        Successful = 2,
        [Description("Server down")]
        ServerDown = 3
    }
}
