/*
 * One activity entry for a ChromeOs device, joined by ChromeOsId, pairing an optional date with an
 * optional active-time value.
 */
using System;

namespace Ralvorix.Service.Domain.ChromeOs
{
    public class ChromeOsActiveTimeRange : IEntity
    {
        public ChromeOsActiveTimeRange()
        {
        }

        public int Id { get; set; }
        public int ChromeOsId { get; set; }
        public int? ActiveTime { get; set; }
        public DateTime? Date { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
