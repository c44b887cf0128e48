/*
 * Holds one operating-system version string per asset, with the time it last changed.
 */
using System;

namespace Ralvorix.Service.Domain.Mac
{
    public class MacOsInfo
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string SystemVersion { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
