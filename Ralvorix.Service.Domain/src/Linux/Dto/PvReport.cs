/*
 * One element of the "report" array. Its "pv" array becomes PhysicalVolumes, which stays null when
 * that key is missing.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public sealed class PvReport
    {
        public PvReport()
        {
        }

        [JsonProperty("pv")]
        public List<PhysicalVolume> PhysicalVolumes
        {
            get { return physicalVolumes; }
            set { physicalVolumes = value; }
        }

        private List<PhysicalVolume> physicalVolumes;
    }
}
