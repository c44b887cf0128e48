/*
 * Links an asset to a boot configuration record. BootConfiguration is the per-asset row and
 * carries a change timestamp. BootConfigurationUni holds the boot, configuration, scratch and temp
 * paths, a caption, a hash and a creation date. Several per-asset rows can refer to one
 * BootConfigurationUni, and its BootConfigurations list leads back to them.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Boot
{
    public class BootConfiguration
    {
        public int          Id                     { get; set; }
        public int          AssetId                { get; set; }
        /// <summary>
        /// Key of the BootConfigurationUni record; the virtual BootConfigurationUni property below
        /// refers to that same record.
        /// </summary>
        public int          BootConfigurationUniId { get; set; }
        public DateTime     LastChanged            { get; set; }
        public virtual Asset                Asset                { get; set; }
        public virtual BootConfigurationUni BootConfigurationUni { get; set; }
    }

    public class BootConfigurationUni
    {
        public int       Id                { get; set; }
        public string    BootDirectory     { get; set; }
        public string    Caption           { get; set; }
        public string    ConfigurationPath { get; set; }
        public string    ScratchDirectory  { get; set; }
        public string    TempDirectory     { get; set; }
        /// <summary>
        /// Hash is stored next to the path values; nothing in this class computes or checks it.
        /// </summary>
        public string    Hash              { get; set; }
        public DateTime  CreationDate      { get; set; }
        public virtual List<BootConfiguration> BootConfigurations { get; set; }
    }
}
