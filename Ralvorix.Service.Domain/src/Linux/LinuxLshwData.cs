/*
 * Mirrors one node of a hardware tree. Text fields describe the device, two string dictionaries
 * carry capability and configuration pairs, and Children nests further nodes of the same type, so
 * a whole machine is one root with its descendants. Each property only reads or writes its field,
 * and none is initialized, so every reference, collections included, is null until set.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Linux
{
    public class LinuxLshwData
    {
        public LinuxLshwData()
        {
        }
        public string BusInfo
        {
            get { return this.busInfo; }
            set { this.busInfo = value; }
        }

        public string Capacity
        {
            get { return this.capacity; }
            set { this.capacity = value; }
        }

        public string Claimed
        {
            get { return this.claimed; }
            set { this.claimed = value; }
        }

        /// <summary>
        /// Class is backed by the field className because class is a C# keyword and cannot name a
        /// field without an @ prefix.
        /// </summary>
        public string Class
        {
            get { return this.className; }
            set { this.className = value; }
        }

        public string Clock
        {
            get { return this.clock; }
            set { this.clock = value; }
        }

        public string Description
        {
            get { return this.description; }
            set { this.description = value; }
        }

        public string Dev
        {
            get { return this.dev; }
            set { this.dev = value; }
        }

        public string Handle
        {
            get { return this.handle; }
            set { this.handle = value; }
        }

        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// LogicalName is typed object, not string, so it can hold a single value or a collection;
        /// readers have to check its runtime type before use.
        /// </summary>
        public object LogicalName
        {
            get { return this.logicalName; }
            set { this.logicalName = value; }
        }

        public string PhysId
        {
            get { return this.physId; }
            set { this.physId = value; }
        }

        public string Product
        {
            get { return this.product; }
            set { this.product = value; }
        }

        public string Serial
        {
            get { return this.serial; }
            set { this.serial = value; }
        }

        /// <summary>
        /// Size, Capacity, Clock and Width are text, with Units kept as a separate string, so
        /// turning any of them into a number is left to callers.
        /// </summary>
        public string Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        public string Units
        {
            get { return this.units; }
            set { this.units = value; }
        }

        public string Vendor
        {
            get { return this.vendor; }
            set { this.vendor = value; }
        }

        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }

        public string Width
        {
            get { return this.width; }
            set { this.width = value; }
        }

        /// <summary>
        /// Claimed and Disabled are strings, not bools, so their text is kept exactly as given.
        /// </summary>
        public string Disabled
        {
            get { return this.disabled; }
            set { this.disabled = value; }
        }

        public string Slot
        {
            get { return this.slot; }
            set { this.slot = value; }
        }

        public string Status
        {
            get { return this.status; }
            set { this.status = value; }
        }

        /// <summary>
        /// Capabilities and Configuration map names to text values; a Dictionary cannot hold
        /// duplicate keys, so each name carries one value.
        /// </summary>
        public Dictionary<string, string> Capabilities
        {
            get { return this.capabilities; }
            set { this.capabilities = value; }
        }

        public Dictionary<string, string> Configuration
        {
            get { return this.configuration; }
            set { this.configuration = value; }
        }

        /// <summary>
        /// Children makes the type recursive: walking every device means visiting each node's
        /// Children, which can be null at the leaves rather than empty.
        /// </summary>
        public List<LinuxLshwData> Children
        {
            get { return this.children; }
            set { this.children = value; }
        }
        private string busInfo;
        private string capacity;
        private string claimed;
        private string className;
        private string clock;
        private string description;
        private string dev;
        private string handle;
        private string id;
        private object logicalName;
        private string physId;
        private string product;
        private string serial;
        private string size;
        private string units;
        private string vendor;
        private string version;
        private string width;
        private string disabled;
        private string slot;
        private string status;
        private Dictionary<string, string> capabilities;
        private Dictionary<string, string> configuration;
        private List<LinuxLshwData> children;
    }
}
