/*
 * Represents one page of organization group search results: a LocationGroups list of
 * VMwareWorkspaceOneUemOrganizationGroupDto plus Page, PageSize and Total. Values pass through
 * unchecked, so the counters need not match the list.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class VMwareWorkspaceOneUemOrganizationGroupSearchDto
    {
        /// <summary>
        /// The list is created empty at construction, so reading LocationGroups on a new page
        /// yields zero entries rather than null; the setter replaces the reference, and null is
        /// accepted.
        /// </summary>
        private List<VMwareWorkspaceOneUemOrganizationGroupDto> _locationGroups = new List<VMwareWorkspaceOneUemOrganizationGroupDto>();
        /// <summary>
        /// Page, PageSize and Total are independent ints that default to 0; nothing here computes
        /// one from another or from LocationGroups.Count.
        /// </summary>
        private int _page;
        private int _pageSize;
        private int _total;

        public VMwareWorkspaceOneUemOrganizationGroupSearchDto()
        {
        }

        public List<VMwareWorkspaceOneUemOrganizationGroupDto> LocationGroups
        {
            get
            {
                return this._locationGroups;
            }
            set
            {
                this._locationGroups = value;
            }
        }

        public int Page
        {
            get
            {
                return this._page;
            }
            set
            {
                this._page = value;
            }
        }

        public int PageSize
        {
            get
            {
                return this._pageSize;
            }
            set
            {
                this._pageSize = value;
            }
        }

        public int Total
        {
            get
            {
                return this._total;
            }
            set
            {
                this._total = value;
            }
        }
    }
}
