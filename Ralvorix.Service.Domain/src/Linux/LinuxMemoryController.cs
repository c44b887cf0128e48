/*
 * Row for an asset's memory controller. Interleave, maximum sizes, supported speeds and types,
 * module voltage and slot count are all text, so even the slot count needs parsing before any
 * arithmetic.
 */
using System;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxMemoryController : IEntity
    {
        public LinuxMemoryController()
        {
        }
        public int Id { get; set; }
        public int AssetId { get; set; }
        public string SupportedInterleave { get; set; }
        public string CurrentInterleave { get; set; }
        public string MaxMemoryModuleSize { get; set; }
        public string MaxTotalMemorySize { get; set; }
        public string SupportedSpeeds { get; set; }
        public string SupportedMemTypes { get; set; }
        public string MemoryModuleVoltage { get; set; }
        public string NumberOfSlots { get; set; }
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }
    }
}
