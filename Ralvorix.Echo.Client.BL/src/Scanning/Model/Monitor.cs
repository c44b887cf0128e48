/*
 * Holds the details read for one monitor and writes seven of them as XML elements. The constructor
 * fills in placeholder values, so ToXml sees non-null strings unless a caller assigns null.
 */
using System;
using System.Text;
using Ralvorix.Echo.Client.Tools;
using MyStrings = Ralvorix.Service.Utilities.Strings.MyStrings;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class Monitor : IScanResult
    {
        /// <summary>
        /// Model, SerialNumber, SerialHex, VesaManufacturer and DeviceId start as "Undefined",
        /// while PNPDEviceID and KeyManufacturer start empty.
        /// </summary>
        public Monitor()
        {
            Model = "Undefined";
            SerialNumber = "Undefined";
            SerialHex = "Undefined";
            VesaManufacturer = "Undefined";
            ManufactureDate = new DateTime();
            DeviceId = "Undefined";
            PNPDEviceID = "";
            KeyManufacturer = "";
        }

        public string Model { get; set; }
        public string PNPDEviceID { get; set; }
        public string SerialNumber { get; set; }
        public string SerialHex { get; set; }
        public string VesaManufacturer { get; set; }
        public string KeyManufacturer { get; set; }
        public DateTime ManufactureDate { get; set; }
        public string DeviceId { get; set; }

        public string ToXml()
        {
            // ToXml changes the object: if MyStrings.Trim reduces SerialNumber to an empty string,
            // the property itself is set to "Not Found", so later reads return that text.
            if (MyStrings.Trim(SerialNumber) == "") SerialNumber = "Not Found";
            var sb = new StringBuilder();
            sb.AppendLine("<MonitorModel value=\"" + Model.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<SerialNumber value=\"" + SerialNumber.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<MonitorManufacturer value=\"" + VesaManufacturer.PrepareXmlValue() + "\"/>");
            // Only the year and month are kept, and day 01 is appended: March 2015 gives
            // "20150301", and the untouched default date gives "00010101".
            sb.AppendLine("<ManufacturedDate value=\"" + (ManufactureDate.ToString("yyyyMM") + "01").PrepareXmlValue() +
                          "\"/>");
            sb.AppendLine("<PNPDEviceID value=\"" + PNPDEviceID.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<KeyManufacturer value=\"" + KeyManufacturer.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<SerialHex value=\"" + SerialHex.PrepareXmlValue() + "\"/>");
            return sb.ToString();
        }
    }
}
