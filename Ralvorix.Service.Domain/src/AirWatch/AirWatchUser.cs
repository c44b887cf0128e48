/*
 * Domain entity for one user, mapped field by field from an AirWatchUserDto. Both constructors
 * leave AirWatchDevices as an empty list. A null DTO returns early, so the user then has only
 * default values. LastChanged and the device list come only through the Set methods.
 */
using Ralvorix.Service.Domain.AirWatch.Dto;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AirWatch;

public class AirWatchUser : IEntity
{
    public AirWatchUser() { AirWatchDevices = new List<AirWatchDevice>(); }

    public AirWatchUser(AirWatchUserDto? userDto)
        : this()
    {
        if (userDto == null)
        {
            // The list from this() is already set, so a user built from null still has a non-null,
            // empty device list.
            return;
        }

        UserName = userDto.UserName;
        // A missing Id makes this line throw, so a non-null DTO must carry one.
        UserId = userDto.Id!.Value;
        FirstName = userDto.FirstName;
        LastName = userDto.LastName;
        Status = userDto.Status;
        Email = userDto.Email;
        // The security type is kept as its text form, not as the DTO's own type.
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
        // Text such as "3" becomes 3; null or unparsable text becomes null rather than failing.
        this.EnrolledDevicesCount = int.TryParse(userDto.EnrolledDevicesCount, out var enrolledDevicesCountResult) ? enrolledDevicesCountResult : (int?)null;
        // Unlike the count above, this uses int.Parse, so a null or non-numeric LocationGroupId
        // throws; "570" becomes 570.
        OrganizationGroupId = int.Parse(userDto.LocationGroupId!);
    }

    /// <summary>
    /// Id is the entity key. AirWatchOrganizationGroupId is never set in this class, while
    /// OrganizationGroupId is copied from the DTO's LocationGroupId.
    /// </summary>
    public int Id { get; protected set; }
    public int AirWatchOrganizationGroupId { get; protected set; }

    [JsonProperty]
    public string? UserName { get; protected set; }

    [JsonProperty]
    public string? FirstName { get; protected set; }

    [JsonProperty]
    public string? LastName { get; protected set; }

    [JsonProperty]
    public bool? Status { get; protected set; }

    [JsonProperty]
    public string? Email { get; protected set; }

    [JsonProperty]
    public string? SecurityType { get; protected set; }

    [JsonProperty]
    public string? ContactNumber { get; protected set; }

    [JsonProperty]
    public string? MobileNumber { get; protected set; }

    [JsonProperty]
    public string? EmailUserName { get; protected set; }

    [JsonProperty]
    public string? Group { get; protected set; }

    [JsonProperty]
    public string? CustomAttribute1 { get; protected set; }

    [JsonProperty]
    public string? CustomAttribute2 { get; protected set; }

    [JsonProperty]
    public string? CustomAttribute3 { get; protected set; }

    [JsonProperty]
    public string? CustomAttribute4 { get; protected set; }

    [JsonProperty]
    public string? CustomAttribute5 { get; protected set; }

    [JsonProperty]
    public string? ExternalId { get; protected set; }

    [JsonProperty]
    public int StagingMode { get; protected set; }

    [JsonProperty]
    public bool? DeviceStagingEnabled { get; protected set; }

    [JsonProperty]
    public string? Uuid { get; protected set; }

    [JsonProperty]
    public int? MessageType { get; protected set; }

    [JsonProperty]
    public int? EnrolledDevicesCount { get; protected set; }

    [JsonProperty]
    public DateTime LastChanged { get; protected set; }

    /// <summary>
    /// Copied from the DTO's Id in the constructor; it is separate from the entity key Id.
    /// </summary>
    [JsonProperty]
    public int UserId { get; protected set; }

    [JsonProperty]
    public List<AirWatchDevice> AirWatchDevices { get; protected set; }

    [JsonProperty]
    public int OrganizationGroupId { get; protected set; }

    public void SetLastChanged(DateTime lastChanged)
    {
        LastChanged = lastChanged;
    }

    /// <summary>
    /// Replaces the list reference instead of adding to the current list.
    /// </summary>
    public void SetAirWatchDevices(List<AirWatchDevice> airWatchDevices)
    {
        AirWatchDevices = airWatchDevices;
    }
}
