/*
 * Combines a total asset count with a sensor list, which stays null until it is assigned.
 */
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Ralvorix.Service.Domain.OT
{
    public class StatusInfo
    {
        public int TotalAssets { get; set; }

        public List<SensorDto> Sensors { get; set; }
    }
}
