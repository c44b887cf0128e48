/*
 * One element of the "report" array. Its "lv" array becomes LogicalVolumes, which stays null when
 * that key is missing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public sealed class LvReport
    {
        public LvReport()
        {
        }

        [JsonProperty("lv")]
        public List<LogicalVolume> LogicalVolumes
        {
            get { return logicalVolumes; }
            set { logicalVolumes = value; }
        }

        private List<LogicalVolume> logicalVolumes;
    }
}
