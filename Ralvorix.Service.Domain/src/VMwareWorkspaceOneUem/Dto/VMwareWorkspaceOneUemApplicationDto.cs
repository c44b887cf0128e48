/*
 * Represents one page of application results: the DeviceApps list together with Page, PageSize and
 * Total. All values are stored as given, and nothing checks that DeviceApps.Count stays within
 * PageSize or matches Total. VMwareWorkspaceOneUemDto holds a list of these pages.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class VMwareWorkspaceOneUemApplicationDto
    {
        /// <summary>
        /// This list starts empty, so a new page has zero apps rather than a null list; the setter
        /// swaps in the caller's list reference, which may be null.
        /// </summary>
        private List<DeviceApp> _deviceApps = new List<DeviceApp>();
        /// <summary>
        /// Page, PageSize and Total all read 0 until set; a PageSize of 0 is accepted as is.
        /// </summary>
        private int _page;
        private int _pageSize;
        private int _total;

        public VMwareWorkspaceOneUemApplicationDto()
        {
        }

        public List<DeviceApp> DeviceApps
        {
            get
            {
                return this._deviceApps;
            }
            set
            {
                this._deviceApps = value;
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
