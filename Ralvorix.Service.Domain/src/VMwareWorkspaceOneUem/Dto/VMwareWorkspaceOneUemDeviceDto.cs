/*
 * Represents device results in two shapes: a paged Devices list with Page, PageSize and Total, and
 * a separate single Device. Values are stored unchecked, and VMwareWorkspaceOneUemDto holds a list
 * of these objects.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class VMwareWorkspaceOneUemDeviceDto
    {
        /// <summary>
        /// Devices starts as an empty list and becomes null only if null is assigned to it.
        /// </summary>
        private List<Device> _devices = new List<Device>();
        private int _page;
        private int _pageSize;
        private int _total;
        /// <summary>
        /// _device is independent of _devices: it is null until set and is never added to or read
        /// from the list, so both can hold data at the same time.
        /// </summary>
        private Device _device;

        public VMwareWorkspaceOneUemDeviceDto()
        {
        }

        public List<Device> Devices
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

        public Device Device
        {
            get
            {
                return this._device;
            }
            set
            {
                this._device = value;
            }
        }
    }
}
