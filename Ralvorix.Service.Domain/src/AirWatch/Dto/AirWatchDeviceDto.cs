/*
 * One page of devices with paging counts, plus an optional single Device field.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class AirWatchDeviceDto
    {
        public List<Device> Devices { get; set; } = new List<Device>();

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int Total { get; set; }

        public Device? Device { get; set; }
    }
}
