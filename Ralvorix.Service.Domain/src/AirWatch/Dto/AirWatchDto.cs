/*
 * Container for AirWatch data: organization groups, applications, devices and users. Each is held
 * as a list of DTOs.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class AirWatchDto
    {
        /// <summary>
        /// Starts every collection empty, so a new instance has no null lists.
        /// </summary>
        public AirWatchDto()
        {
            OrganizationGroups = new List<AirWatchOrganizationGroupDto>();
            AirWatchApplications = new List<AirWatchApplicationDto>();
            AirWatchDevices = new List<AirWatchDeviceDto>();
            AirWatchUsers = new List<AirWatchUserDto>();
        }

        public List<AirWatchOrganizationGroupDto> OrganizationGroups { get; set; }

        public List<AirWatchApplicationDto> AirWatchApplications { get; set; }

        public List<AirWatchDeviceDto> AirWatchDevices { get; set; }

        public List<AirWatchUserDto> AirWatchUsers { get; set; }
    }
}
