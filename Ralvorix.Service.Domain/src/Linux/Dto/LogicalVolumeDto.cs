/*
 * Root object whose "report" array is read into Reports, each LvReport holding the "lv" list.
 * Reports stays null when the key is missing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public class LogicalVolumeDto
    {
        public LogicalVolumeDto()
        {
        }

        [JsonProperty("report")]
        public List<LvReport> Reports
        {
            get { return reports; }
            set { reports = value; }
        }

        private List<LvReport> reports;
    }
}
