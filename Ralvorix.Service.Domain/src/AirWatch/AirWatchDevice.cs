/*
 * Builds an in-memory record of a managed device from a `Device` DTO and normalises values on the
 * way in: the MAC address, the ownership code, unset dates, MCC strings and memory sizes. After
 * construction, the public Set methods attach links the DTO does not supply, such as the user id,
 * organisation group id, change time, asset and installed applications. All properties have
 * protected setters. The ones marked `[JsonProperty]` can still be filled by Json.NET, which
 * otherwise skips non-public setters.
 */
using Ralvorix.Service.Domain.AirWatch.Dto;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Ralvorix.Service.Domain.AirWatch
{
    public class AirWatchDevice : IEntity
    {
        /// <summary>
        /// Parameterless construction leaves every scalar at its default but still creates an empty
        /// application list, so `AirWatchApplications` is not null on a new instance.
        /// </summary>
        public AirWatchDevice()
        {
            AirWatchApplications = new List<AirWatchApplication>();
        }

        /// <summary>
        /// Copies the DTO field by field. It reads `deviceDto.Id.Value`,
        /// `deviceDto.LocationGroupId.Id.Value` and `deviceDto.Ownership.ToUpperInvariant()`
        /// without null guards, so those must be present. `deviceDto.UserId` is read through `?.`,
        /// so it may be missing.
        /// </summary>
        public AirWatchDevice(Device deviceDto)
        {
            Udid = deviceDto.Udid;
            Imei = deviceDto.Imei;
            // Upper-cases the MAC and strips every run of dashes, colons and whitespace, e.g.
            // "aa-bb:cc dd" becomes "AABBCCDD". A null or empty input becomes an empty string
            // rather than null. The 200 ms timeout makes `Regex` throw
            // `RegexMatchTimeoutException` instead of running unbounded.
            MacAddress = string.IsNullOrEmpty(deviceDto.MacAddress)
                ? string.Empty
                : Regex.Replace(deviceDto.MacAddress.ToUpper(), @"[-:\s]+", "", RegexOptions.None, TimeSpan.FromMilliseconds(200));
            DeviceId = deviceDto.Id.Value;
            AssetNumber = deviceDto.AssetNumber;
            EasId = deviceDto.EasId;
            SerialNumber = deviceDto.SerialNumber;
            DeviceFriendlyName = deviceDto.DeviceFriendlyName;
            Uuid = deviceDto.Uuid;
            LocationGroupName = deviceDto.LocationGroupName;
            UserName = deviceDto.UserName;
            UserEmailAddress = deviceDto.UserEmailAddress;
            // Converts the one-letter ownership code into a display word; see the helper below.
            Ownership = GetAirWatchOwnershipFromDto(deviceDto.Ownership);
            Platform = deviceDto.Platform;
            Model = deviceDto.Model;
            OsVersion = deviceDto.OperatingSystem;
            PhoneNumber = deviceDto.PhoneNumber;
            LastSeen = deviceDto.LastSeen;
            EnrollmentStatus = deviceDto.EnrollmentStatus;
            ComplianceStatus = deviceDto.ComplianceStatus;
            CompromisedStatus = deviceDto.CompromisedStatus;
            // A DTO date left at `DateTime.MinValue` (the default) means "never" and is stored as
            // null, so consumers can test `HasValue` instead of comparing against the minimum
            // date.
            LastEnrolledOn = deviceDto.LastEnrolledOn == default(DateTime) ? null : (DateTime?)deviceDto.LastEnrolledOn;
            LastComplianceCheckOn = deviceDto.LastComplianceCheckOn == default(DateTime) ? null : (DateTime?)deviceDto.LastComplianceCheckOn;
            LastCompromisedCheckOn = deviceDto.LastCompromisedCheckOn == default(DateTime) ? null : (DateTime?)deviceDto.LastCompromisedCheckOn;
            IsSupervised = deviceDto.IsSupervised;
            // The MCC codes arrive as strings. "310" parses to 310, while null, empty or
            // non-numeric text yields null. The same `out` variable `i` is reused for the second
            // parse.
            SimMcc = int.TryParse(deviceDto?.DeviceMCC?.SIMMCC, out int i) ? (int?)i : null;
            CurrentMcc = int.TryParse(deviceDto?.DeviceMCC?.CurrentMCC, out i) ? (int?)i : null;
            VirtualMemory = deviceDto.VirtualMemory;
            IsDeviceDndEnabled = deviceDto.IsDeviceDNDEnabled;
            IsDeviceLocatorEnabled = deviceDto.IsDeviceLocatorEnabled;
            IsCloudBackupEnabled = deviceDto.IsCloudBackupEnabled;
            IsActivationLockEnabled = deviceDto.IsActivationLockEnabled;
            IsNetworkTethered = deviceDto.IsNetworkTethered;
            BatteryLevel = deviceDto.BatteryLevel;
            IsRoaming = deviceDto.IsRoaming;
            SystemIntegrityProtectionEnabled = deviceDto.SystemIntegrityProtectionEnabled;
            ProcessorArchitecture = deviceDto.ProcessorArchitecture;
            //API returns sizes in bytes. Convert to Kb
            TotalPhysicalMemory = (int)(deviceDto.TotalPhysicalMemory / 1024);
            // Same bytes-to-KB conversion as the line above, e.g. 4,294,967,296 bytes becomes
            // 4,194,304. The result is cast to `int`, so sizes above roughly 2 TB in bytes would
            // not fit.
            AvailablePhysicalMemory = (int)(deviceDto.AvailablePhysicalMemory / 1024);
            OrganizationGroupId = deviceDto.LocationGroupId.Id.Value;
            // Stays null when the DTO has no user reference or that reference has no id.
            UserId = deviceDto.UserId?.Id?.Value;
            // Starts empty; applications are attached later through `SetDeviceApplications`.
            AirWatchApplications = new List<AirWatchApplication>();
        }

        /// <summary>
        /// Local identity of this record. No code here sets it; it is assigned through the
        /// protected setter or by deserialization.
        /// </summary>
        [JsonProperty]
        public int Id { get; protected set; }

        [JsonProperty]
        public int AirWatchOrganizationGroupId { get; protected set; }

        [JsonProperty]
        public int? AirWatchUserId { get; protected set; }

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

        /// <summary>
        /// Only set through `SetLastChanged`, so it stays at `DateTime.MinValue` until a caller
        /// stamps it.
        /// </summary>
        [JsonProperty]
        public DateTime LastChanged { get; protected set; }

        [JsonProperty]
        public int OrganizationGroupId { get; protected set; }

        [JsonProperty]
        public int? UserId { get; protected set; }

        [JsonProperty]
        public Asset Asset { get; protected set; }

        /// <summary>
        /// Unlike the other properties this has no `[JsonProperty]`. Json.NET can still serialize
        /// it through its public getter, but will not assign it through the protected setter when
        /// deserializing.
        /// </summary>
        public List<AirWatchApplication> AirWatchApplications { get; protected set; }

        [JsonProperty]
        public int DeviceId { get; protected set; }

        /// <summary>
        /// The match ignores case, so "c" and "C" both give "Corporate". Any code other than C, E
        /// or N falls through to "None", the same result as "N", so an unknown code cannot be told
        /// apart from an explicit "None".
        /// </summary>
        private static string GetAirWatchOwnershipFromDto(string ownershipDto)
        {
            switch (ownershipDto.ToUpperInvariant())
            {
                case "C":
                    return "Corporate";
                case "E":
                    return "Employee Owned";
                case "N":
                    return "None";
            }

            return "None";
        }

        /// <summary>
        /// Replaces the list reference rather than copying items, so later changes to the caller's
        /// list show up on this device. Passing null makes `AirWatchApplications` null.
        /// </summary>
        public void SetDeviceApplications(List<AirWatchApplication> deviceApplications)
        {
            AirWatchApplications = deviceApplications;
        }

        /// <summary>
        /// Held separately from `UserId`, which comes from the DTO.
        /// </summary>
        public void SetAirWatchUserId(int? airWatchUserId)
        {
            AirWatchUserId = airWatchUserId;
        }

        /// <summary>
        /// Held separately from `OrganizationGroupId`, which comes from the DTO.
        /// </summary>
        public void SetAirWatchOrganizationGroupId(int airWatchOrganizationGroupId)
        {
            AirWatchOrganizationGroupId = airWatchOrganizationGroupId;
        }

        public void SetLastChanged(DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }

        /// <summary>
        /// Attaches the asset only and leaves `AssetId` unchanged. Use `SetAssetProperties` when
        /// the foreign key must match the asset.
        /// </summary>
        public void SetAsset(Asset asset)
        {
            Asset = asset;
        }

        /// <summary>
        /// Sets both the navigation property and `AssetId` from `asset.Id`, keeping the two
        /// consistent. A null asset throws when its `Id` is read, after `Asset` has already been
        /// set to null.
        /// </summary>
        public void SetAssetProperties(Asset asset)
        {
            Asset = asset;
            AssetId = asset.Id;
        }
    }
}
