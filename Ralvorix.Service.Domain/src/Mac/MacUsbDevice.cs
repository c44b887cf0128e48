/*
 * Forms a node in a USB device tree. Each device lists child devices of the same type in Items, so
 * nesting can go to any depth, and lists its volumes in Volumes. Walking the tree means recursing
 * through Items and reading Volumes at each node.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Mac
{
    public class MacUsbDevice
    {
        private string _name;
        private string _version;
        private string _busPowerInmA;
        private string _speed;
        private string _productId;
        private string _vendorId;
        private string _manufacturer;

        /// <summary>
        /// Both lists start empty, so a leaf device has zero-count collections rather than null
        /// ones. A recursive walk relies on the tree having no cycles, meaning a device must not
        /// appear among its own descendants.
        /// </summary>
        public List<MacUsbDevice> Items = new List<MacUsbDevice>();
        public List<MacVolume> Volumes = new List<MacVolume>();

        public MacUsbDevice()
        {
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// BusPowerInmA is a string, so its value needs parsing before any sum over the tree.
        /// </summary>
        public string BusPowerInmA
        {
            get { return _busPowerInmA; }
            set { _busPowerInmA = value; }
        }
        public string Speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        public string ProductId
        {
            get { return _productId; }
            set { _productId = value; }
        }
        public string VendorId
        {
            get { return _vendorId; }
            set { _vendorId = value; }
        }
        public string Manufacturer
        {
            get { return _manufacturer; }
            set { _manufacturer = value; }
        }
    }
}
