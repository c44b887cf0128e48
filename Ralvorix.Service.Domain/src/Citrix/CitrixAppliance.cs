/*
 * Groups guests under an appliance within a pool; Guests is not initialised, so it stays null
 * until assigned.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Citrix
{
    public class CitrixAppliance
    {
        public CitrixAppliance()
        {
        }

        public int ApplianceId { get; set; }
        public int PoolId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }

        public List<CitrixGuest> Guests { get; set; }
    }
}
