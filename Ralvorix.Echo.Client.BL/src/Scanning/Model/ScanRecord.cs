/*
 * A single key and value pair that renders as one self-closing element named after Key, holding
 * the prepared Value, with no trailing newline.
 */
using System.Diagnostics;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    [DebuggerDisplay("Key", Name = "{Value}")]
    public class ScanRecord : IScanRecord
    {
        public string Key { get; set; }
        public string Value { get; set; }

        #region IScanRecord Members

        public string ToXml()
        {
            return "<" + Key + " value=\"" + Value.PrepareXmlValue() + "\"/>";
        }

        #endregion
    }
}
