/*
 * Carries a sensor's id, name, domain and status; the status defaults to Disconnected.
 */
using System;

namespace Ralvorix.Service.Domain.OT
{
    public class SensorDto
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Domain { get; set; }

        public string Status { get; set; } = "Disconnected";
    }
}
