/*
 * Bus kinds used in OT network discovery.
 */
namespace Ralvorix.Service.Domain.Enums.NetworkDiscovery.OT
{
    using System.ComponentModel;

    public enum BusType
    {
        Backplane,
        DeviceNet,
        ControlNet,
        /// <summary>
        /// Only member whose display text differs from its name.
        /// </summary>
        [Description("BACnet MS/TP")]
        BACnet
    }
}
