/*
 * Represents one USB bus entry. Seven string properties hold its identifiers as given, and the
 * public Items list holds the top level of a device tree whose MacUsbDevice nodes can contain
 * further devices and volumes.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Mac
{
    public class MacUsb
    {
        private string _name;
        private string _controllerLocation;
        private string _hostController;
        private string _pciDeviceId;
        private string _pciRevisionId;
        private string _pciVendorId;
        /// <summary>
        /// The PCI identifiers and BusNr are kept as text, so leading zeros or prefixes survive
        /// exactly as supplied.
        /// </summary>
        private string _busNr;

        /// <summary>
        /// Items is a public field initialized to an empty list, so adding works without setup. Any
        /// caller can still replace it or set it to null, and later Add calls would then throw.
        /// </summary>
        public List<MacUsbDevice> Items = new List<MacUsbDevice>();

        public MacUsb()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string ControllerLocation
        {
            get { return _controllerLocation; }
            set { _controllerLocation = value; }
        }
        public string HostController
        {
            get { return _hostController; }
            set { _hostController = value; }
        }
        public string PciDeviceId
        {
            get { return _pciDeviceId; }
            set { _pciDeviceId = value; }
        }
        public string PciRevisionId
        {
            get { return _pciRevisionId; }
            set { _pciRevisionId = value; }
        }
        public string PciVendorId
        {
            get { return _pciVendorId; }
            set { _pciVendorId = value; }
        }
        public string BusNr
        {
            get { return _busNr; }
            set { _busNr = value; }
        }
    }
}
