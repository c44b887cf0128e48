/*
 * One page of device applications with its page number, page size and total count.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AirWatch.Dto
{
    public class AirWatchApplicationDto
    {
        public List<DeviceApp> DeviceApps { get; set; } = new List<DeviceApp>();

        public int Page { get; set; }

        public int PageSize { get; set; }

        public int Total { get; set; }
    }
}
