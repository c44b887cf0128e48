/*
 * Holds the four text fields recorded for one ActiveX control and writes them as four self-closing
 * XML elements, one per line, with every value passed through PrepareXmlValue.
 */
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class ActiveXInfo : IScanResult
    {
        public string Control { get; set; }
        public string CodeBase { get; set; }
        public string Info { get; set; }
        public string Osd { get; set; }

        /// <summary>
        /// Element names differ from property names in places: Info is written as INF and CodeBase
        /// as Codebase, always in this fixed order.
        /// </summary>
        public string ToXml()
        {
            var sb = new StringBuilder();

            sb.AppendLine("<Control value=\"" + Control.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Codebase value=\"" + CodeBase.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<INF value=\"" + Info.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<OSD value=\"" + Osd.PrepareXmlValue() + "\"/>");

            return sb.ToString();
        }
    }
}
