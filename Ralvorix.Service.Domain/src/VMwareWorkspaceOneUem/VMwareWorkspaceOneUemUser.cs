/*
 * Holds one user built from a transfer object, along with the list of that user's devices. Fields
 * are copied from the DTO, and two values are converted from text: the enrolled-device count
 * loosely and the organization group id strictly. Scalars change only through the constructors,
 * JSON deserialization via [JsonProperty], and SetLastChanged, while
 * SetVMwareWorkspaceOneUemDevices swaps the device list as a whole. OrganizationGroupId comes from
 * the DTO, but VMwareWorkspaceOneUemOrganizationGroupId is publicly settable and neither
 * constructor assigns it.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem
{
    public class VMwareWorkspaceOneUemUser : IEntity
    {
        /// <summary>
        /// The initializer runs before either constructor body, so StagingMode starts at 0. The DTO
        /// constructor then overwrites it with the DTO value, which may be null.
        /// </summary>
        [JsonProperty]
        public int? StagingMode { get; protected set; } = 0;

        public VMwareWorkspaceOneUemUser()
        {
            VMwareWorkspaceOneUemDevices = new List<VMwareWorkspaceOneUemDevice>();
        }

      public VMwareWorkspaceOneUemUser(VMwareWorkspaceOneUemUserDto userDto)
      {
        // A null DTO returns at once. Every field then keeps its default, StagingMode stays 0 and
        // VMwareWorkspaceOneUemDevices stays null, unlike with the parameterless constructor.
        if(userDto == null) return;

        UserName = userDto.UserName;
        // A DTO whose Id is null makes .Value throw InvalidOperationException here.
        UserId = userDto.Id!.Value;
        FirstName = userDto.FirstName;
        LastName = userDto.LastName;
        Status = userDto.Status;
        Email = userDto.Email;
        // SecurityType is kept in its ToString text form, not as the DTO's own type.
        SecurityType = userDto.SecurityType.ToString();
        ContactNumber = userDto.ContactNumber;
        MobileNumber = userDto.MobileNumber;
        EmailUserName = userDto.EmailUserName;
        Group = userDto.Group;
        CustomAttribute1 = userDto.CustomAttribute1;
        CustomAttribute2 = userDto.CustomAttribute2;
        CustomAttribute3 = userDto.CustomAttribute3;
        CustomAttribute4 = userDto.CustomAttribute4;
        CustomAttribute5 = userDto.CustomAttribute5;
        ExternalId = userDto.ExternalId;
        StagingMode = userDto.StagingMode;
        DeviceStagingEnabled = userDto.DeviceStagingEnabled;
        Uuid = userDto.Uuid;
        MessageType = userDto.MessageType;
        // This conversion is loose: "3" becomes 3, while null, empty or non-numeric text becomes
        // null.
        EnrolledDevicesCount = int.TryParse(userDto.EnrolledDevicesCount, out var enrolledDevicesCount) ? enrolledDevicesCount : (int?)null;
        // This conversion is strict: null throws ArgumentNullException and non-numeric text throws
        // FormatException, so construction fails instead of storing a default group id.
        OrganizationGroupId = int.Parse(userDto.LocationGroupId);
        VMwareWorkspaceOneUemDevices = new List<VMwareWorkspaceOneUemDevice>();
      }

      public int Id { get; protected set; }

        /// <summary>
        /// Neither constructor assigns this, so it stays 0 until a caller sets it.
        /// </summary>
        public int VMwareWorkspaceOneUemOrganizationGroupId { get; set; }

        [JsonProperty]
        public string UserName { get; protected set; }

        [JsonProperty]
        public string FirstName { get; protected set; }

        [JsonProperty]
        public string LastName { get; protected set; }

        [JsonProperty]
        public bool? Status { get; protected set; }

        [JsonProperty]
        public string Email { get; protected set; }

        [JsonProperty]
        public string SecurityType { get; protected set; }

        [JsonProperty]
        public string ContactNumber { get; protected set; }

        [JsonProperty]
        public string MobileNumber { get; protected set; }

        [JsonProperty]
        public string EmailUserName { get; protected set; }

        [JsonProperty]
        public string Group { get; protected set; }

        [JsonProperty]
        public string CustomAttribute1 { get; protected set; }

        [JsonProperty]
        public string CustomAttribute2 { get; protected set; }

        [JsonProperty]
        public string CustomAttribute3 { get; protected set; }

        [JsonProperty]
        public string CustomAttribute4 { get; protected set; }

        [JsonProperty]
        public string CustomAttribute5 { get; protected set; }

        [JsonProperty]
        public string ExternalId { get; protected set; }

        [JsonProperty]
        public bool? DeviceStagingEnabled { get; protected set; }

        [JsonProperty]
        public string Uuid { get; protected set; }

        [JsonProperty]
        public int? MessageType { get; protected set; }

        [JsonProperty]
        public int? EnrolledDevicesCount { get; protected set; }

        [JsonProperty]
        public DateTime LastChanged { get; protected set; }

        [JsonProperty]
        public int UserId { get; protected set; }

        /// <summary>
        /// Unlike the group's lists, this list carries [JsonProperty], so deserialization can fill
        /// it through the protected setter.
        /// </summary>
        [JsonProperty]
        public List<VMwareWorkspaceOneUemDevice> VMwareWorkspaceOneUemDevices { get; protected set; }

        [JsonProperty]
        public int OrganizationGroupId { get; protected set; }

        public void SetLastChanged(DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }

        /// <summary>
        /// Stores the given list reference as is; passing null clears the device list to null.
        /// </summary>
        public void SetVMwareWorkspaceOneUemDevices(List<VMwareWorkspaceOneUemDevice> vmwareWorkspaceOneUemDevices)
        {
            VMwareWorkspaceOneUemDevices = vmwareWorkspaceOneUemDevices;
        }
    }
}
