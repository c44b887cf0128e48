/*
 * Holds one USB device for the scan XML. ToXml writes each of its three properties as the value
 * attribute of its own element, in a fixed order and passed through PrepareXmlValue, and puts no
 * enclosing element around them.
 */
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    /// <summary>
    /// One USB device as WMI.GetUSBDevices reads it: its name, serial number and maker.
    /// </summary>
    public class UsbDevice : IScanResult
    {
        public string DeviceKey { get; set; }
        public string DeviceValue { get; set; }
        public string Manufacturer { get; set; }

        public string ToXml()
        {
            var sb = new StringBuilder();
            sb.AppendLine("<DeviceKey value=\"" + DeviceKey.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<DeviceValue value=\"" + DeviceValue.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Manufacturer value=\"" + Manufacturer.PrepareXmlValue() + "\"/>");
            return sb.ToString();
        }
    }
}
