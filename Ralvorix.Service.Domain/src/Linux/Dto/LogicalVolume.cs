/*
 * Carries one logical-volume entry from JSON, with each property bound to a snake_case key such as
 * "lv_uuid". Every value, including size, kernel major/minor numbers and creation time, is kept as
 * the string written in the JSON. Any parsing of numbers, units or dates is left to whoever reads
 * the object.
 */
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public sealed class LogicalVolume
    {
        public LogicalVolume()
        {
        }

        [JsonProperty("vg_name")]
        public string VolumeGroupName
        {
            get { return volumeGroupName; }
            set { volumeGroupName = value; }
        }

        /// <summary>
        /// Name is bound to "lv_path", so it holds the path text given under that key.
        /// </summary>
        [JsonProperty("lv_path")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        [JsonProperty("lv_uuid")]
        public string Uuid
        {
            get { return uuid; }
            set { uuid = value; }
        }

        [JsonProperty("lv_dm_path")]
        public string DeviceMapperPath
        {
            get { return deviceMapperPath; }
            set { deviceMapperPath = value; }
        }

        /// <summary>
        /// Size is text, so a value such as "10.00g" is stored unchanged and must be parsed before
        /// any arithmetic.
        /// </summary>
        [JsonProperty("lv_size")]
        public string Size
        {
            get { return size; }
            set { size = value; }
        }

        [JsonProperty("lv_kernel_major")]
        public string KernelMajor
        {
            get { return kernelMajor; }
            set { kernelMajor = value; }
        }

        [JsonProperty("lv_kernel_minor")]
        public string KernelMinor
        {
            get { return kernelMinor; }
            set { kernelMinor = value; }
        }

        /// <summary>
        /// CreationTime is not converted to DateTime, so time text in any format deserializes
        /// without error.
        /// </summary>
        [JsonProperty("lv_time")]
        public string CreationTime
        {
            get { return creationTime; }
            set { creationTime = value; }
        }

        private string volumeGroupName;
        private string name;
        private string uuid;
        private string deviceMapperPath;
        private string size;
        private string kernelMajor;
        private string kernelMinor;
        private string creationTime;
    }
}
