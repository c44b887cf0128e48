/*
 * Aggregates four lists, covering organization groups, application pages, device pages and user
 * DTOs, into a single container. Application and device entries are themselves page objects, so
 * reaching an app means going through a page and then its DeviceApps list. The constructor fills
 * all four lists with empty lists, and afterwards each setter replaces a list reference without
 * copying.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class VMwareWorkspaceOneUemDto
    {
        /// <summary>
        /// Unlike the other DTOs here, these fields have no initializers; they rely on the
        /// constructor below to become non-null.
        /// </summary>
        private List<VMwareWorkspaceOneUemOrganizationGroupDto> _organizationGroups;
        private List<VMwareWorkspaceOneUemApplicationDto> _vmwareWorkspaceOneUemApplications;
        private List<VMwareWorkspaceOneUemDeviceDto> _vmwareWorkspaceOneUemDevices;
        private List<VMwareWorkspaceOneUemUserDto> _vmwareWorkspaceOneUemUsers;

        public VMwareWorkspaceOneUemDto()
        {
            // Assignments go through the property setters, so new
            // VMwareWorkspaceOneUemDto().VMwareWorkspaceOneUemDevices.Count is 0 instead of
            // throwing; a later setter call with null brings back the null.
            this.OrganizationGroups = new List<VMwareWorkspaceOneUemOrganizationGroupDto>();
            this.VMwareWorkspaceOneUemApplications = new List<VMwareWorkspaceOneUemApplicationDto>();
            this.VMwareWorkspaceOneUemDevices = new List<VMwareWorkspaceOneUemDeviceDto>();
            this.VMwareWorkspaceOneUemUsers = new List<VMwareWorkspaceOneUemUserDto>();
        }

        public List<VMwareWorkspaceOneUemOrganizationGroupDto> OrganizationGroups
        {
            get
            {
                return this._organizationGroups;
            }
            set
            {
                this._organizationGroups = value;
            }
        }

        public List<VMwareWorkspaceOneUemApplicationDto> VMwareWorkspaceOneUemApplications
        {
            get
            {
                return this._vmwareWorkspaceOneUemApplications;
            }
            set
            {
                this._vmwareWorkspaceOneUemApplications = value;
            }
        }

        public List<VMwareWorkspaceOneUemDeviceDto> VMwareWorkspaceOneUemDevices
        {
            get
            {
                return this._vmwareWorkspaceOneUemDevices;
            }
            set
            {
                this._vmwareWorkspaceOneUemDevices = value;
            }
        }

        public List<VMwareWorkspaceOneUemUserDto> VMwareWorkspaceOneUemUsers
        {
            get
            {
                return this._vmwareWorkspaceOneUemUsers;
            }
            set
            {
                this._vmwareWorkspaceOneUemUsers = value;
            }
        }
    }
}
