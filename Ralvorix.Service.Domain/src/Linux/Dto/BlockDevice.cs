/*
 * Binds one JSON block-device object to a sealed class of get/set properties, with each
 * JsonProperty naming the exact JSON key. Hotplug is read through BooleanJsonConverter so that
 * text forms such as "1" or "n" become a bool. Size is a long, so its JSON value must convert to a
 * whole number. Keys missing from the JSON leave strings null, Size 0 and Hotplug false.
 */
using System;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Linux.Dto
{
    public sealed class BlockDevice
    {
        public BlockDevice()
        {
        }

        [JsonProperty("name")]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        /// <summary>
        /// Unlike the other properties, Size is numeric. A value such as 500107862016 fits a long
        /// but would overflow an int.
        /// </summary>
        [JsonProperty("size")]
        public long Size
        {
            get { return size; }
            set { size = value; }
        }

        [JsonProperty("state")]
        public string State
        {
            get { return state; }
            set { state = value; }
        }

        [JsonProperty("hctl")]
        public string Hctl
        {
            get { return hctl; }
            set { hctl = value; }
        }

        /// <summary>
        /// The colon is part of the JSON key "maj:min", so the C# name MajMin needs this explicit
        /// mapping.
        /// </summary>
        [JsonProperty("maj:min")]
        public string MajMin
        {
            get { return majMin; }
            set { majMin = value; }
        }

        /// <summary>
        /// For example, "hotplug": "0" reads as false and "hotplug": "Y" reads as true, because the
        /// converter lower-cases and trims the text first.
        /// </summary>
        [JsonProperty("hotplug"), JsonConverter(typeof(BooleanJsonConverter))]
        public bool Hotplug
        {
            get { return hotplug; }
            set { hotplug = value; }
        }

        [JsonProperty("model")]
        public string Model
        {
            get { return model; }
            set { model = value; }
        }

        [JsonProperty("serial")]
        public string Serial
        {
            get { return serial; }
            set { serial = value; }
        }

        [JsonProperty("vendor")]
        public string Vendor
        {
            get { return vendor; }
            set { vendor = value; }
        }

        [JsonProperty("rev")]
        public string Rev
        {
            get { return rev; }
            set { rev = value; }
        }

        [JsonProperty("type")]
        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        /// <summary>
        /// Backing fields are declared after the properties; their defaults (null, 0, false) are
        /// what remain when a key is absent.
        /// </summary>
        private string name;
        private long size;
        private string state;
        private string hctl;
        private string majMin;
        private bool hotplug;
        private string model;
        private string serial;
        private string vendor;
        private string rev;
        private string type;
    }
}
