/*
 * Holds one organization group built from a transfer object, with its text counts turned into
 * nullable integers and with lists of its users and devices attached. The scalar values change
 * only through the constructors, through JSON deserialization (the [JsonProperty] attributes let
 * Newtonsoft use the protected setters) and through SetLastChanged. SetVMwareWorkspaceOneUemUsers
 * replaces the user list as a whole. Both constructors start the lists empty, so callers can add
 * to them without checking for null.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem
{
    public class VMwareWorkspaceOneUemOrganizationGroup : IEntity
    {
        /// <summary>
        /// Newtonsoft calls this public parameterless constructor when it deserializes. Every
        /// scalar keeps its default until the JSON values are applied.
        /// </summary>
        public VMwareWorkspaceOneUemOrganizationGroup()
        {
            VMwareWorkspaceOneUemUsers = new List<VMwareWorkspaceOneUemUser>();
            VMwareWorkspaceOneUemDevices = new List<VMwareWorkspaceOneUemDevice>();
        }

        public VMwareWorkspaceOneUemOrganizationGroup(VMwareWorkspaceOneUemOrganizationGroupDto vmwareWorkspaceOneUemOrganizationGroupDto)
        {
            Name = vmwareWorkspaceOneUemOrganizationGroupDto.Name;
            // The DTO Id must have a value. If it is null, .Value throws InvalidOperationException
            // and no group is created.
            OrganizationGroupId = vmwareWorkspaceOneUemOrganizationGroupDto.Id!.Value;
            LocationGroupType = vmwareWorkspaceOneUemOrganizationGroupDto.LocationGroupType;
            Country = vmwareWorkspaceOneUemOrganizationGroupDto.Country;
            Locale = vmwareWorkspaceOneUemOrganizationGroupDto.Locale;
            CreatedOn = vmwareWorkspaceOneUemOrganizationGroupDto.CreatedOn;
            // The counts arrive as text. For example, "42" becomes 42, while null, empty or
            // non-numeric text becomes null rather than zero. Admins and Devices below follow the
            // same rule.
            Users = int.TryParse(vmwareWorkspaceOneUemOrganizationGroupDto.Users, out var users) ? users : null;
            Admins = int.TryParse(vmwareWorkspaceOneUemOrganizationGroupDto.Admins, out var admins) ? admins : null;
            Devices = int.TryParse(vmwareWorkspaceOneUemOrganizationGroupDto.Devices, out var devices) ? devices : null;
            LgLevel = vmwareWorkspaceOneUemOrganizationGroupDto.LgLevel;
            Uuid = vmwareWorkspaceOneUemOrganizationGroupDto.Uuid;
            VMwareWorkspaceOneUemUsers = new List<VMwareWorkspaceOneUemUser>();
            VMwareWorkspaceOneUemDevices = new List<VMwareWorkspaceOneUemDevice>();
        }

        /// <summary>
        /// Id has no [JsonProperty], so deserialization leaves it at its default because its setter
        /// is protected.
        /// </summary>
        public int Id { get; protected set; }

        [JsonProperty]
        public string Name { get; protected set; }

        [JsonProperty]
        public int OrganizationGroupId { get; protected set; }

        [JsonProperty]
        public string LocationGroupType { get; protected set; }

        [JsonProperty]
        public string Country { get; protected set; }

        [JsonProperty]
        public string Locale { get; protected set; }

        [JsonProperty]
        public string CreatedOn { get; protected set; }

        [JsonProperty]
        public int? Users { get; protected set; }

        [JsonProperty]
        public int? Admins { get; protected set; }

        [JsonProperty]
        public int? Devices { get; protected set; }

        [JsonProperty]
        public int? LgLevel { get; protected set; }

        [JsonProperty]
        public string Uuid { get; protected set; }

        [JsonProperty]
        public DateTime LastChanged { get; protected set; }

        public List<VMwareWorkspaceOneUemUser> VMwareWorkspaceOneUemUsers { get; set; }

        public List<VMwareWorkspaceOneUemDevice> VMwareWorkspaceOneUemDevices { get; set; }

        public void SetLastChanged(DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }

        /// <summary>
        /// Stores the caller's list reference rather than a copy, so later changes to that list
        /// show up on this group.
        /// </summary>
        public void SetVMwareWorkspaceOneUemUsers(List<VMwareWorkspaceOneUemUser> vmwareWorkspaceOneUemUsers)
        {
            VMwareWorkspaceOneUemUsers = vmwareWorkspaceOneUemUsers;
        }
    }
}
