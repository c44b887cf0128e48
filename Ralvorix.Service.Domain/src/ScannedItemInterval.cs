/*
 * Describes a scan interval setting, implementing ICachedData<int>, with its wait in days, a mode
 * and an optional change-tracking flag.
 */
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Utilities.Caching;

namespace Ralvorix.Service.Domain
{
    public class ScannedItemInterval : IEntity, ICachedData<int>
    {
        public ScannedItemInterval() { }

        public ScannedItemInterval(int id, string name, int waitDays, bool trackchanges, ScanItemMode mode)
        {
            this.Id = id;
            this.Trackchanges = trackchanges;
            this.WaitDays = waitDays;
            // ToLowerInvariant means a null name throws here; the parameterless constructor leaves
            // Name null instead.
            this.Name = name.ToLowerInvariant();
            this.Mode = mode;
        }

        public int Id { get; set; }

        /// <summary>
        /// A typed view of Id: reading casts Id to WaitTimeType and setting overwrites Id, so both
        /// always hold the same value.
        /// </summary>
        public WaitTimeType ScannedItemIntervalType
        {
            get
            {
                return (WaitTimeType)Id;
            }
            set
            {
                Id = (int)value;
            }
        }

        public int WaitDays { get; set; }

        /// <summary>
        /// Null until set; the parameterless constructor leaves it null, while the other
        /// constructor always assigns it.
        /// </summary>
        public bool? Trackchanges { get; set; } = null;

        public ScanItemMode Mode { get; set; }

        public string Name { get; set; }
    }
}
