/*
 * Holds one named value from a WMI scan and renders it as a self-closing XML property element,
 * passing the value through XmlUtils.PrepareXmlValue.
 */
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Service.Utilities.Xml;
using System.Diagnostics;

namespace Ralvorix.Scanning.Windows.Wmi.Models
{
    [DebuggerDisplay("Key", Name = "{Value}")]
    public class ScanRecord : IScanRecord
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public string ToXml()
        {
            return "<property name=\"" + Key + "\" value=\"" + XmlUtils.PrepareXmlValue(Value) + "\" />";
        }
    }
}
