/*
 * Carries one physical-volume entry from JSON, with each property bound to "vg_name" or a "pv_"
 * key. All values, including size, free, used and in-use, stay strings exactly as read, so
 * comparing or summing them needs parsing first. VolumeGroupName uses the same "vg_name" key as
 * LogicalVolume.VolumeGroupName.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public sealed class PhysicalVolume
    {
        public PhysicalVolume()
        {
        }
        [JsonProperty("vg_name")]
        public string VolumeGroupName
        {
            get { return volumeGroupName; }
            set { volumeGroupName = value; }
        }

        [JsonProperty("pv_name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [JsonProperty("pv_uuid")]
        public string Uuid
        {
            get { return uuid; }
            set { uuid = value; }
        }

        [JsonProperty("pv_size")]
        public string Size
        {
            get { return size; }
            set { size = value; }
        }

        [JsonProperty("pv_free")]
        public string Free
        {
            get { return free; }
            set { free = value; }
        }

        [JsonProperty("pv_used")]
        public string Used
        {
            get { return used; }
            set { used = value; }
        }

        /// <summary>
        /// InUse is plain text rather than a bool and does not go through BooleanJsonConverter.
        /// </summary>
        [JsonProperty("pv_in_use")]
        public string InUse
        {
            get { return inUse; }
            set { inUse = value; }
        }

        private string volumeGroupName;
        private string name;
        private string uuid;
        private string size;
        private string free;
        private string used;
        private string inUse;
    }
}
