/*
 * Describes one ChromeOs device attached to an asset through AssetId. It covers annotated owner
 * and location, boot mode, firmware and OS versions, network addresses, RAM and support dates.
 * Four child collections hang off the device: volumes, TPM records, active time ranges and recent
 * users. Each child type points back through a ChromeOsId. Many scalar fields are nullable, so a
 * value the source did not report stays distinct from zero or false.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.ChromeOs
{
    public class ChromeOs : IEntity
    {
        public ChromeOs()
        {
        }

        public int Id { get; set; }
        public int AssetId { get; set; }
        public string AnnotatedAssetId { get; set; }
        public string AnnotatedLocation { get; set; }
        public string AnnotatedUser { get; set; }
        public string BootMode { get; set; }
        public string DeviceId { get; set; }
        public string EthernetMacAddress { get; set; }
        public string FirmwareVersion { get; set; }
        public DateTime? LastEnrollmentTime { get; set; }
        public DateTime? LastSync { get; set; }
        public string MacAddress { get; set; }
        public string Meid { get; set; }
        public string Model { get; set; }
        public string Notes { get; set; }
        public string OrderNumber { get; set; }
        public string OrgUnitPath { get; set; }
        public string OsVersion { get; set; }
        public string PlatformVersion { get; set; }
        public string SerialNumber { get; set; }
        public string Status { get; set; }
        public DateTime? SupportEndDate { get; set; }
        public long? SystemRamTotal { get; set; }
        public bool? WillAutoRenew { get; set; }
        /// <summary>
        /// Unlike the other dates here, LastChanged is not nullable, so an unset value reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime LastChanged { get; set; }
        public Asset Asset { get; set; }

        /// <summary>
        /// The child lists start empty rather than null, so a new instance can be enumerated or
        /// added to at once; a setter can still replace a list with null.
        /// </summary>
        public List<ChromeOsVolume> Volumes { get; set; } = new List<ChromeOsVolume>();
        public List<ChromeOsTpm> ChromeOsTpms { get; set; } = new List<ChromeOsTpm>();
        public List<ChromeOsActiveTimeRange> ActiveTimeRanges { get; set; } = new List<ChromeOsActiveTimeRange>();
        public List<ChromeOsRecentUser> RecentUsers { get; set; } = new List<ChromeOsRecentUser>();
    }
}
