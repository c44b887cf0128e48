/*
 * Represents one page of network search results: a list of NetworkSearchDevice entries with Page,
 * PageSize and Total stored unchecked. Nothing here ties Total or PageSize to Devices.Count.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class VMwareWorkspaceOneUemNetworkSearchDto
    {
        /// <summary>
        /// The list starts empty, so a new page reads as having zero devices; the setter replaces
        /// the reference, and null is accepted.
        /// </summary>
        private List<NetworkSearchDevice> _devices = new List<NetworkSearchDevice>();
        /// <summary>
        /// The paging integers default to 0 and accept any value, including negative ones.
        /// </summary>
        private int _page;
        private int _pageSize;
        private int _total;

        public VMwareWorkspaceOneUemNetworkSearchDto()
        {
        }

        public List<NetworkSearchDevice> Devices
        {
            get
            {
                return this._devices;
            }
            set
            {
                this._devices = value;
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
