/*
 * Builds an application record from a DeviceApp transfer object, copying its fields and turning
 * the numeric status into a description string and the size text into an optional integer. Its
 * properties have protected setters, so after construction only subclasses or SetLastChanged can
 * change them.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Ralvorix.Service.Domain.AirWatch.Dto;
using Ralvorix.Service.Domain.AirWatch.Enum;
using Ralvorix.Service.Utilities;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.AirWatch
{
    public class AirWatchApplication : IEntity
    {
        /// <summary>
        /// Leaves every property at its default, for example Status null and LastChanged at
        /// DateTime.MinValue.
        /// </summary>
        public AirWatchApplication()
        {
        }

        public AirWatchApplication(DeviceApp applicationDto)
        {
            Name = applicationDto.ApplicationName;
            Version = applicationDto.Version;
            BuildVersion = applicationDto.BuildVersion;
            // Status is stored as the description text from GetStatusDescription, not as the raw
            // number.
            Status = GetStatusDescription(applicationDto.Status);
            // Size becomes null when the text is null, empty, non-numeric or outside the int
            // range, so "2048" gives 2048 while "2.5" gives null.
            Size = int.TryParse(applicationDto.Size, out var size) ? (int?)size : null;
            ApplicationIdentifier = applicationDto.ApplicationIdentifier;
            Type = applicationDto.Type;
            IsManaged = applicationDto.IsManaged;
        }

        public int Id { get; protected set; }
        public int AirWatchDeviceId { get; protected set; }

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
        public DateTime LastChanged { get; protected set; }

        /// <summary>
        /// Maps codes 1 to 4 to their named states; 5 and every other value, such as 0 or 7, fall
        /// to Unknown, so the result never reveals an unrecognised code.
        /// </summary>
        [SuppressMessage("Maintainability", "CA1502:Avoid excessive complexity", Justification = "Switch statement.")]
        private static string GetStatusDescription(int status)
        {
            AirWatchApplicationStatus dotnetStatus;
            switch (status)
            {
                case 1:
                    dotnetStatus = AirWatchApplicationStatus.PendingInstall;
                    break;
                case 2:
                    dotnetStatus = AirWatchApplicationStatus.Installed;
                    break;
                case 3:
                    dotnetStatus = AirWatchApplicationStatus.PendingRemoval;
                    break;
                case 4:
                    dotnetStatus = AirWatchApplicationStatus.Removed;
                    break;
                case 5:
                    dotnetStatus = AirWatchApplicationStatus.Unknown;
                    break;
                default:
                    dotnetStatus = AirWatchApplicationStatus.Unknown;
                    break;
            }

            return EnumHelper.GetDescription(dotnetStatus);
        }

        /// <summary>
        /// The constructors never set LastChanged, so this is the only public way to give it a
        /// value.
        /// </summary>
        public void SetLastChanged(DateTime lastChanged)
        {
            LastChanged = lastChanged;
        }
    }
}
