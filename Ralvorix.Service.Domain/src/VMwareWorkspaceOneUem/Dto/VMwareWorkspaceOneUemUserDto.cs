/*
 * Data-only shapes for user records and for a paged result of them, with no logic beyond defaults.
 * VMwareWorkspaceOneUemUserSearchDto groups one page of VMwareWorkspaceOneUemUserDto items with
 * the page number, page size and total count. Each user carries identity, contact, group, role and
 * custom attribute values, plus a nested Id object.
 */
using System.Collections.Generic;
using Ralvorix.Service.Domain.VMwareWorkspaceOneUem;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class VMwareWorkspaceOneUemUserSearchDto
    {
        public VMwareWorkspaceOneUemUserSearchDto()
        {
        }

        /// <summary>
        /// Starts as an empty list, so a search result whose Users are never assigned still
        /// enumerates as empty rather than null.
        /// </summary>
        public List<VMwareWorkspaceOneUemUserDto> Users { get; set; } = new List<VMwareWorkspaceOneUemUserDto>();

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int Total { get; set; }
    }

    public class VMwareWorkspaceOneUemUserDto
    {
        public VMwareWorkspaceOneUemUserDto()
        {
        }

        public string UserName { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public bool Status { get; set; }

        public string Email { get; set; }

        public int SecurityType { get; set; }

        public string ContactNumber { get; set; }

        public string MobileNumber { get; set; }

        public int MessageType { get; set; }

        public string EmailUserName { get; set; }

        public string Group { get; set; }

        public string LocationGroupId { get; set; }

        public string OrganizationGroupUuid { get; set; }

        public string Role { get; set; }

        /// <summary>
        /// Held as text, unlike the numeric fields beside it; nothing in this class parses it.
        /// </summary>
        public string EnrolledDevicesCount { get; set; }

        public string CustomAttribute1 { get; set; }

        public string CustomAttribute2 { get; set; }

        public string CustomAttribute3 { get; set; }

        public string CustomAttribute4 { get; set; }

        public string CustomAttribute5 { get; set; }

        public string ExternalId { get; set; }

        public int StagingMode { get; set; }

        public bool DeviceStagingEnabled { get; set; }

        public VMwareWorkspaceOneUemIdDto Id { get; set; }

        public string Uuid { get; set; }
    }
}
