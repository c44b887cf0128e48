/*
 * Links a device's int DeviceId to the list of its DeviceNetworkInfo entries, and
 * VMwareWorkspaceOneUemNetworkSearchDto carries a page of these. Values pass through unchecked.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class NetworkSearchDevice
    {
        private int _deviceId;
        /// <summary>
        /// The list is created when the object is constructed, so a fresh instance reads as empty
        /// rather than null; the setter replaces the reference, and assigning null makes the getter
        /// return null.
        /// </summary>
        private List<DeviceNetworkInfo> _deviceNetworkInfo = new List<DeviceNetworkInfo>();

        public NetworkSearchDevice()
        {
        }

        public int DeviceId
        {
            get
            {
                return this._deviceId;
            }
            set
            {
                this._deviceId = value;
            }
        }

        public List<DeviceNetworkInfo> DeviceNetworkInfo
        {
            get
            {
                return this._deviceNetworkInfo;
            }
            set
            {
                this._deviceNetworkInfo = value;
            }
        }
    }
}
