/*
 * Top level of the report JSON: "report" holds a list of VgReport, each with a "vg" list of
 * VolumeGroup, so reaching every group takes two nested loops.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public class VolumeGroupDto
    {
        public VolumeGroupDto()
        {
        }
        [JsonProperty("report")]
        public List<VgReport> Reports
        {
            get { return this.reports; }
            set { this.reports = value; }
        }
        private List<VgReport> reports;
    }
}
