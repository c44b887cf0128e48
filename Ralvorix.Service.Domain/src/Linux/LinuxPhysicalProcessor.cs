/*
 * Holds one physical processor of an asset with its model, topology, clock, cache and
 * virtualization details. Counts are kept as nullable integers, while speeds, caches and sizes
 * stay as the raw text strings.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxPhysicalProcessor : IEntity
    {
        public LinuxPhysicalProcessor()
        {
        }

        public int Id { get; set; }

        public int AssetId { get; set; }

        public string ModelName { get; set; }

        public string ModelType { get; set; }

        /// <summary>
        /// Stepping and the core, thread and socket counts start null, unlike the disk and volume
        /// sizes elsewhere that default to 0, so "not set" and zero stay distinct.
        /// </summary>
        public Nullable<int> Stepping { get; set; }

        public string Manufacturer { get; set; }

        public string Family { get; set; }

        public string Architecture { get; set; }

        public string OpModes { get; set; }

        public Nullable<int> NumberOfPhysicalCores { get; set; }

        public Nullable<int> ThreadsPerPhysicalCore { get; set; }

        public Nullable<int> NumberOfLogicalCores { get; set; }

        public Nullable<int> Sockets { get; set; }

        /// <summary>
        /// Clock speeds, BogoMips and cache sizes are strings, so their units stay inside the text
        /// and they cannot be compared numerically without parsing.
        /// </summary>
        public string CurrentClockSpeed { get; set; }

        public string MinimumClockSpeed { get; set; }

        public string MaximumClockSpeed { get; set; }

        public string BogoMips { get; set; }

        public string L1dCacheSize { get; set; }

        public string L1iCacheSize { get; set; }

        public string L2CacheSize { get; set; }

        public string L3CacheSize { get; set; }

        public string ByteOrder { get; set; }

        public string AddressSizes { get; set; }

        public string Virtualization { get; set; }

        public string HypervisorVendor { get; set; }

        public System.DateTime LastChanged { get; set; }

        public Asset Asset { get; set; }
    }
}
