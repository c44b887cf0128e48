/*
 * Domain entity for one organization group, built from an AirWatchOrganizationGroupDto or left
 * empty by the parameterless constructor. The DTO constructor first chains to the parameterless
 * one, so both related lists start empty before the fields are copied. LastChanged and the user
 * and device lists are never filled from the DTO; callers set them afterwards through the Set
 * methods.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain.AirWatch.Dto;

namespace Ralvorix.Service.Domain.AirWatch;

public class AirWatchOrganizationGroup : IEntity
{
    public AirWatchOrganizationGroup()
    {
        AirWatchUsers = new List<AirWatchUser>();
        AirWatchDevices = new List<AirWatchDevice>();
    }

    public AirWatchOrganizationGroup(AirWatchOrganizationGroupDto airWatchOrganizationGroupDto)
        : this()
    {
        Name = airWatchOrganizationGroupDto.Name;
        // A DTO without an Id makes this line throw, so building a group requires one.
        OrganizationGroupId = airWatchOrganizationGroupDto.Id!.Value;
        LocationGroupType = airWatchOrganizationGroupDto.LocationGroupType;
        Country = airWatchOrganizationGroupDto.Country;
        Locale = airWatchOrganizationGroupDto.Locale;
        CreatedOn = airWatchOrganizationGroupDto.CreatedOn;

        // The DTO carries these counts as text: "42" becomes 42, while null, empty or non-numeric
        // text becomes null instead of throwing.
        this.Users = int.TryParse(airWatchOrganizationGroupDto.Users, out var usersResult) ? usersResult : (int?)null;
        this.Admins = int.TryParse(airWatchOrganizationGroupDto.Admins, out var adminsResult) ? adminsResult : (int?)null;
        this.Devices = int.TryParse(airWatchOrganizationGroupDto.Devices, out var devicesResult) ? devicesResult : (int?)null;
        LgLevel = airWatchOrganizationGroupDto.LgLevel;
        Uuid = airWatchOrganizationGroupDto.Uuid;
    }

    /// <summary>
    /// Id is the entity's own key and is never assigned here, unlike OrganizationGroupId, which is
    /// copied from the DTO.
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

    public List<AirWatchUser> AirWatchUsers { get; protected set; }

    public List<AirWatchDevice> AirWatchDevices { get; protected set; }

    public void SetLastChanged(DateTime lastChanged)
    {
        LastChanged = lastChanged;
    }
    /// <summary>
    /// Stores the given list reference as is, replacing the list created by the constructor.
    /// </summary>
    public void SetAirWatchUsers(List<AirWatchUser> airWatchUsers)
    {
        AirWatchUsers = airWatchUsers;
    }
    public void SetAirWatchDevices(List<AirWatchDevice> airWatchDevices)
    {
        AirWatchDevices = airWatchDevices;
    }
}
