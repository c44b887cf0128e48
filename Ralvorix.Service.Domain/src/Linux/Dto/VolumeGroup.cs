/*
 * Binds one volume group object from JSON through Json.NET, each property taking the key named in
 * its JsonProperty attribute. Every value stays a string, sizes included, so units or suffixes in
 * the text pass through without conversion.
 */
namespace Ralvorix.Service.Domain.Linux.Dto
{
    using Newtonsoft.Json;

    public sealed class VolumeGroup
    {
        public VolumeGroup()
        {
        }
        [JsonProperty("vg_name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        [JsonProperty("vg_uuid")]
        public string Uuid
        {
            get { return this.uuid; }
            set { this.uuid = value; }
        }

        [JsonProperty("vg_size")]
        public string Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        [JsonProperty("vg_free")]
        public string Free
        {
            get { return this.free; }
            set { this.free = value; }
        }

        /// <summary>
        /// Access is filled from vg_permissions, so it holds that field's text as given.
        /// </summary>
        [JsonProperty("vg_permissions")]
        public string Access
        {
            get { return this.access; }
            set { this.access = value; }
        }

        /// <summary>
        /// Status is filled from vg_extendable, not from a status key, so it carries whatever that
        /// field reports.
        /// </summary>
        [JsonProperty("vg_extendable")]
        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        [JsonProperty("vg_fmt")]
        public string Format
        {
            get { return this.format; }
            set { this.format = value; }
        }
        private string name;
        private string uuid;
        private string size;
        private string free;
        private string access;
        private string status;
        private string format;
    }
}
