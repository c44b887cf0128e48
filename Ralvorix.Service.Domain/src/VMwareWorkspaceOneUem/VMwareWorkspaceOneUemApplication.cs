/*
 * Entity for one application installed on a device, built from a DeviceApp record. The constructor
 * copies names and flags, turns the numeric status into an enum member name through a lookup built
 * once per type, and parses the size text into a nullable number. LastChanged keeps its default
 * value until SetLastChanged is called.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto;
using Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Enum;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem
{
    public class VMwareWorkspaceOneUemApplication : IEntity
    {
        /// <summary>
        /// Maps each VMwareWorkspaceOneUemApplicationStatus value to its member name; it is built
        /// once, when the type is first used, and shared by all instances.
        /// </summary>
        private static readonly IReadOnlyDictionary<int, string> StatusDescriptions = System.Enum.GetValues(typeof(VMwareWorkspaceOneUemApplicationStatus)).Cast<VMwareWorkspaceOneUemApplicationStatus>().ToDictionary(k => (int)k, v => v.ToString());

        public VMwareWorkspaceOneUemApplication()
        {
        }

        public VMwareWorkspaceOneUemApplication(DeviceApp applicationDto)
        {
            Name = applicationDto.ApplicationName;
            Version = applicationDto.Version;
            BuildVersion = applicationDto.BuildVersion;
            Status = GetApplicationStatus(applicationDto.Status);
            // Size arrives as text: "20480" gives 20480, while "20.5", empty or null text gives
            // null instead of failing.
            Size = int.TryParse(applicationDto.Size, out var size) ? size : (int?)null;
            ApplicationIdentifier = applicationDto.ApplicationIdentifier;
            Type = applicationDto.Type;
            IsManaged = applicationDto.IsManaged;
        }

        public int Id { get; protected set; }

        public int VMwareWorkspaceOneUemDeviceId { get; set; }

        [JsonProperty]
        public string Name { get; protected set; }

        [JsonProperty]
        public string Version { get; protected set; }

        [JsonProperty]
        public string BuildVersion { get; protected set; }

        [JsonProperty]
        public string Status { get; protected set; }

        [JsonProperty]
        public int? Size { get; protected set; }

        [JsonProperty]
        public string ApplicationIdentifier { get; protected set; }

        [JsonProperty]
        public string Type { get; protected set; }

        [JsonProperty]
        public bool? IsManaged { get; protected set; }
        
        [JsonProperty]
        public System.DateTime LastChanged { get; protected set; }        

        private static string GetApplicationStatus(int status)
        {
            // An unknown status code falls back to the name stored for value 5, rather than
            // failing or keeping the raw number.
            return StatusDescriptions.TryGetValue(status, out var statusDescription) ? statusDescription : StatusDescriptions[5];
        }
        
        public void SetLastChanged(System.DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }        
    }
}
