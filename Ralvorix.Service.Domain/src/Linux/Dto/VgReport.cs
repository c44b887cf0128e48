/*
 * One entry of a volume-group report: Json.NET binds the JSON key "vg" to VolumeGroups, which
 * stays null when that key is absent.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public sealed class VgReport
    {
        public VgReport()
        {
        }
        [JsonProperty("vg")]
        public List<VolumeGroup> VolumeGroups
        {
            get { return this.volumeGroups; }
            set { this.volumeGroups = value; }
        }
        private List<VolumeGroup> volumeGroups;
    }
}
