/*
 * Root object whose "report" array is read into Reports, each PvReport holding the "pv" list.
 * Reports stays null when the key is missing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public class PhysicalVolumeDto
    {
        public PhysicalVolumeDto()
        {
        }

        [JsonProperty("report")]
        public List<PvReport> Reports
        {
            get { return reports; }
            set { reports = value; }
        }

        private List<PvReport> reports;
    }
}
