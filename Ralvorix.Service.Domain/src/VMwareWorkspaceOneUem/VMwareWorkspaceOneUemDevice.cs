/*
 * Domain entity for one managed device, filled from a Device record and then enriched by later
 * setter calls. The constructor normalizes as it copies: MAC text becomes colon-separated
 * upper-case hex, ownership words become one-letter codes, default dates become null, MCC text is
 * parsed, memory values are divided by 1024, and a first IP guess is pulled from the friendly
 * name. SetNetworkInfo can then replace that IP with a connected interface's address and fill in a
 * missing MAC. The other setters attach the user, organization group, applications, change time
 * and asset, and three compiled regexes with 500 ms timeouts are shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.IpAddresses;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem
{
    public class VMwareWorkspaceOneUemDevice : IEntity
    {
        /// <summary>
        /// Applied after upper-casing, so it strips separators such as '-', ':' or '.' and any
        /// non-hex letter, leaving only digits and A-F.
        /// </summary>
        private static readonly Regex NonHexCharacters = new Regex("[^A-F0-9]", RegexOptions.Compiled, TimeSpan.FromMilliseconds(500));

        /// <summary>
        /// \G chains each match to the end of the previous one and (?!$) skips the final pair, so
        /// "AABBCC" becomes "AA:BB:CC" with no trailing colon.
        /// </summary>
        private static readonly Regex ByteBoundaries = new Regex("(\\G[A-F0-9]{2}(?!$))", RegexOptions.Compiled, TimeSpan.FromMilliseconds(500));
        
        /// <summary>
        /// Each octet is 0-255 with no leading zero, and the word boundaries stop a match from
        /// starting or ending in the middle of a run of digits or letters.
        /// </summary>
        private static readonly Regex IpV4InName = new Regex(@"\b((\d|[1-9]\d|1\d{2}|2[0-4]\d|25[0-5])\.){3}(\d|[1-9]\d|1\d{2}|2[0-4]\d|25[0-5])\b", RegexOptions.Compiled, TimeSpan.FromMilliseconds(500));

        public VMwareWorkspaceOneUemDevice()
        {
            VMwareWorkspaceOneUemApplications = new List<VMwareWorkspaceOneUemApplication>();
        }

        public VMwareWorkspaceOneUemDevice(Device deviceDto)
        {
            Udid = deviceDto.Udid;
            Imei = deviceDto.Imei;
            MacAddress = NormalizeMacAddress(deviceDto.MacAddress);
            DeviceId = deviceDto.Id.Value;
            AssetNumber = deviceDto.AssetNumber;
            EasId = deviceDto.EasId;
            SerialNumber = deviceDto.SerialNumber;
            DeviceFriendlyName = deviceDto.DeviceFriendlyName;
            Uuid = deviceDto.Uuid;
            LocationGroupName = deviceDto.LocationGroupName;
            UserName = deviceDto.UserName;
            UserEmailAddress = deviceDto.UserEmailAddress;
            Ownership = GetDeviceOwnership(deviceDto.Ownership);
            Platform = deviceDto.Platform;
            Model = deviceDto.Model;
            OsVersion = deviceDto.OperatingSystem;
            PhoneNumber = deviceDto.PhoneNumber;
            LastSeen = deviceDto.LastSeen;
            EnrollmentStatus = deviceDto.EnrollmentStatus;
            ComplianceStatus = deviceDto.ComplianceStatus;
            CompromisedStatus = deviceDto.CompromisedStatus;
            // A default date in the record is stored as null, so later code sees no date at all
            // rather than a placeholder value.
            LastEnrolledOn = deviceDto.LastEnrolledOn == default ? (DateTime?)null : deviceDto.LastEnrolledOn;
            LastComplianceCheckOn = deviceDto.LastComplianceCheckOn == default ? (DateTime?)null : deviceDto.LastComplianceCheckOn;
            LastCompromisedCheckOn = deviceDto.LastCompromisedCheckOn == default ? (DateTime?)null : deviceDto.LastCompromisedCheckOn;
            IsSupervised = deviceDto.IsSupervised;
            // Missing or non-numeric MCC text becomes null: "310" gives 310, while null or ""
            // gives null because TryParse fails.
            SimMcc = int.TryParse(deviceDto?.DeviceMCC?.SIMMCC, out var simMcc) ? simMcc : (int?)null;
            CurrentMcc = int.TryParse(deviceDto?.DeviceMCC?.CurrentMCC, out var currentMcc) ? currentMcc : (int?)null;
            VirtualMemory = deviceDto.VirtualMemory;
            IsDeviceDndEnabled = deviceDto.IsDeviceDNDEnabled;
            IsDeviceLocatorEnabled = deviceDto.IsDeviceLocatorEnabled;
            IsCloudBackupEnabled = deviceDto.IsCloudBackupEnabled;
            IsActivationLockEnabled = deviceDto.IsActivationLockEnabled;
            IsNetworkTethered = deviceDto.IsNetworkTethered;
            BatteryLevel = deviceDto.BatteryLevel;
            IsRoaming = deviceDto.IsRoaming;
            SystemIntegrityProtectionEnabled =  deviceDto.SystemIntegrityProtectionEnabled;
            ProcessorArchitecture =  deviceDto.ProcessorArchitecture;
            // The cast binds before the division, so this is integer division that truncates:
            // 8388608 gives 8192 and 1023 gives 0.
            TotalPhysicalMemory = (int) deviceDto.TotalPhysicalMemory/1024;
            AvailablePhysicalMemory = (int) deviceDto.AvailablePhysicalMemory/1024;
            OrganizationGroupId = deviceDto.LocationGroupId.Id.Value;
            // Null-conditional access leaves UserId null when the record has no user reference,
            // unlike OrganizationGroupId above, which reads LocationGroupId without such checks.
            UserId = deviceDto.UserId?.Id?.Value;            
            // Must run after DeviceFriendlyName is assigned, since it reads that property;
            // SetNetworkInfo may overwrite the result later.
            IpAddress = IpAddressFromName(DeviceFriendlyName);
            VMwareWorkspaceOneUemApplications = new List<VMwareWorkspaceOneUemApplication>();
        }

        [JsonProperty]
        public int Id { get; protected set; }

        [JsonProperty]
        public int VMwareWorkspaceOneUemOrganizationGroupId { get; set; }
        
        [JsonProperty]
        public int? VMwareWorkspaceOneUemUserId { get; set; }

        /// <summary>
        /// Left out of JSON by JsonIgnore and out of database mapping by NotMapped, so its value
        /// lasts only as long as this object does.
        /// </summary>
        [JsonIgnore]
        [NotMapped]
        public string VMwareWorkspaceOneUemUserUuid { get; set; }        

        [JsonProperty]
        public int AssetId { get; protected set; }

        [JsonProperty]
        public string Udid { get; protected set; }

        [JsonProperty]
        public string Imei { get; protected set; }
        [JsonProperty]
        public string MacAddress { get; protected set; }
        [JsonProperty]
        public string AssetNumber { get; protected set; }
        [JsonProperty]
        public string EasId { get; protected set; }
        [JsonProperty]
        public string SerialNumber { get; protected set; }
        [JsonProperty]
        public string DeviceFriendlyName { get; protected set; }
        [JsonProperty]
        public string Uuid { get; protected set; }
        [JsonProperty]
        public string LocationGroupName { get; protected set; }
        [JsonProperty]
        public string UserName { get; protected set; }
        [JsonProperty]
        public string UserEmailAddress { get; protected set; }
        [JsonProperty]
        public string Ownership { get; protected set; }
        [JsonProperty]
        public string Platform { get; protected set; }
        [JsonProperty]
        public string Model { get; protected set; }
        [JsonProperty]
        public string OsVersion { get; protected set; }
        [JsonProperty]
        public string PhoneNumber { get; protected set; }
        [JsonProperty]
        public DateTime? LastSeen { get; protected set; }
        [JsonProperty]
        public string EnrollmentStatus { get; protected set; }
        [JsonProperty]
        public string ComplianceStatus { get; protected set; }
        [JsonProperty]
        public bool? CompromisedStatus { get; protected set; }
        [JsonProperty]
        public DateTime? LastEnrolledOn { get; protected set; }
        [JsonProperty]
        public DateTime? LastComplianceCheckOn { get; protected set; }
        [JsonProperty]
        public DateTime? LastCompromisedCheckOn { get; protected set; }
        [JsonProperty]
        public bool? IsSupervised { get; protected set; }
        [JsonProperty]
        public int? SimMcc { get; protected set; }
        [JsonProperty]
        public int? CurrentMcc { get; protected set; }
        [JsonProperty]
        public int? VirtualMemory { get; protected set; }
        [JsonProperty]
        public bool? IsDeviceDndEnabled { get; protected set; }
        [JsonProperty]
        public bool? IsDeviceLocatorEnabled { get; protected set; }
        [JsonProperty]
        public bool? IsCloudBackupEnabled { get; protected set; }
        [JsonProperty]
        public bool? IsActivationLockEnabled { get; protected set; }
        [JsonProperty]
        public bool? IsNetworkTethered { get; protected set; }
        [JsonProperty]
        public string BatteryLevel { get; protected set; }
        [JsonProperty]
        public bool? IsRoaming { get; protected set; }
        [JsonProperty]
        public bool? SystemIntegrityProtectionEnabled { get; protected set; }
        
        [JsonProperty]
        public int? ProcessorArchitecture { get; protected set; }
        [JsonProperty]
        public int? TotalPhysicalMemory { get; protected set; }
        
        [JsonProperty]
        public int? AvailablePhysicalMemory { get; protected set; }
        [JsonProperty]
        public DateTime LastChanged { get; protected set; }
        [JsonProperty]
        public int OrganizationGroupId { get; set; }
        
        [JsonProperty]
        public int? UserId { get; protected set; }
        
        [JsonProperty]
        public Asset Asset { get; protected set; }

        /// <summary>
        /// Not marked JsonProperty; both constructors start it as an empty list, and
        /// SetDeviceApplications replaces it.
        /// </summary>
        public List<VMwareWorkspaceOneUemApplication> VMwareWorkspaceOneUemApplications { get; protected set; }

        [JsonProperty]
        public int DeviceId { get; protected set; }

        // Usable IPv4 address found in the device name, replaced by the
        // connected interface's address in SetNetworkInfo.
        [JsonProperty]
        public string IpAddress { get; protected set; }
        
        private static string NormalizeMacAddress(string macAddress)
        {
            // Null or empty input yields an empty string rather than null.
            if (string.IsNullOrEmpty(macAddress))
            {
                return string.Empty;
            }

            var strippedAddress = NonHexCharacters.Replace(macAddress.ToUpperInvariant(), string.Empty);
            // Input made only of separators, such as "--", strips to nothing and also returns
            // empty; an odd count of digits leaves the last one unpaired, so "ABC" becomes "AB:C".
            return strippedAddress.Length == 0 ? string.Empty : ByteBoundaries.Replace(strippedAddress, "$1:");
        }

        private static string GetDeviceOwnership(string ownership)
        {
            // Upper-casing makes the match case-insensitive, and any unrecognized word maps to an
            // empty code.
            switch (ownership.ToUpperInvariant())
            {
                case "CORPORATE":
                    return "C";
                case "EMPLOYEE_OWNED":
                    return "I";
                case "CORPORATE_DEDICATED":
                    return "S";
                default:
                    return "";
            }
        }
        
        public void SetNetworkInfo(IEnumerable<DeviceNetworkInfo> networkInfos)
        {
            // A null collection leaves both IpAddress and MacAddress untouched.
            if (networkInfos == null) return;

            // Entries are ranked by Sort, so "first connected" below means the connected entry
            // with the lowest Sort value.
            var ipsList = networkInfos.OrderBy(n => n.Sort).ToList();
            var ipAddressOrder = ipsList.FirstOrDefault(n => n.IsConnected);
            // When no entry is connected, the address guessed from the device name stays in place;
            // a connected address is only trimmed and does not go through IsUsableIp.
            if (ipAddressOrder != null)
            {
                IpAddress = ipAddressOrder.IPAddress.Trim();
            }

            // A MAC from the Device record is kept; network info only fills the gap when that
            // record gave none.
            if (!(MacAddress.HasValue()))
            {
                // ?? binds before ?:, so a null ipAddressOrder counts as having no MAC. The order
                // of preference is: that connected entry if it has a MAC, then the first connected
                // entry with a MAC, then the first entry of any state with one. If none qualifies,
                // the null MAC normalizes to an empty string.
                var deviceNetworkInfo = ipAddressOrder?.MACAddress.HasValue() ?? false ? ipAddressOrder : ipsList.FirstOrDefault(n => n.IsConnected && n.MACAddress.HasValue()) ?? ipsList.FirstOrDefault(n => n.MACAddress.HasValue());
                MacAddress = NormalizeMacAddress(deviceNetworkInfo?.MACAddress);
            }
        }

        // A usable address: a valid IP that isn't the "any/unspecified" value and
        // isn't loopback, link-local or carrier-grade NAT.
        private static bool IsUsableIp(string ipAddress)
        {
            if (string.IsNullOrWhiteSpace(ipAddress))
            {
                return false;
            }

            var trimmed = ipAddress.Trim();
            // Text that does not parse as IPv4 or IPv6 is rejected here; the IpTools checks
            // receive the trimmed string, not the parsed value.
            if (!IPAddress.TryParse(trimmed, out var parsed)
                || parsed.Equals(IPAddress.Any) || parsed.Equals(IPAddress.IPv6Any))
            {
                return false;
            }

            return !IpTools.IsLoopBack(trimmed) && !IpTools.IsLinkLocal(trimmed) && !IpTools.IsCgnat(trimmed);
        }

        // Extracts the first usable IPv4 address found in the device name.
        private static string IpAddressFromName(string deviceFriendlyName)
        {
            if (string.IsNullOrWhiteSpace(deviceFriendlyName))
            {
                return null;
            }

            foreach (Match match in IpV4InName.Matches(deviceFriendlyName))
            {
                if (IsUsableIp(match.Value))
                {
                    return match.Value;
                }
            }

            return null;
        }
        
        public void SetDeviceApplications(List<VMwareWorkspaceOneUemApplication> deviceApplications)
        {
            // Stores the caller's list itself, so later changes to that list show up here, and
            // passing null leaves the property null.
            VMwareWorkspaceOneUemApplications = deviceApplications;
        }
        
        public void SetVMwareWorkspaceOneUemUserId(int? vmwareWorkspaceOneUemUserId)
        {
            VMwareWorkspaceOneUemUserId = vmwareWorkspaceOneUemUserId;
        }
        
        public void SetVMwareWorkspaceOneUemOrganizationGroupId(int vmwareWorkspaceOneUemOrganizationGroupId)
        {
            VMwareWorkspaceOneUemOrganizationGroupId = vmwareWorkspaceOneUemOrganizationGroupId;
        }        
        
        public void SetLastChanged(DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }

        public void SetAsset(Asset asset)
        {
            // Unlike SetAssetProperties, this leaves AssetId unchanged.
            Asset = asset;
        }

        public void SetAssetProperties(Asset asset)
        {
            Asset = asset;
            // Needs a non-null asset, since its Id is read; it keeps the navigation property and
            // the key in step.
            AssetId = asset.Id;
        }

        /// <summary>
        /// Not marked JsonProperty; SetLsAgentOwnedAsset is the only member here that sets it, and
        /// nothing here clears it.
        /// </summary>
        public bool IsLsAgentExclusive { get; protected set; }

        public void SetLsAgentOwnedAsset(int assetId)
        {
            // Drops any attached Asset object and keeps only the given id, so Asset and AssetId no
            // longer match the way SetAssetProperties leaves them.
            Asset = null;
            AssetId = assetId;
            IsLsAgentExclusive = true;
        }        
    }
}
