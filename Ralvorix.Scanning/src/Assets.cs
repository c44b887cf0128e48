/*
 * Declares two property-only contracts that hold identity text a device reports over SNMP and
 * UPnP, with UPnP also carrying a list of service types.
 */
using System.Collections.Generic;

namespace Ralvorix.Scanning
{
    public interface ISnmp
    {
        string Sysoid { get; set; }

        string Contact { get; set; }

        string Name { get; set; }

        string Description { get; set; }

        string Location { get; set; }
    }

    public interface IUpnp
    {
        string DeviceType { get; set; }

        string ModelName { get; set; }

        List<string> ServiceTypeList { get; set; }

        string FriendlyName { get; set; }

        string Manufacturer { get; set; }
    }
}
