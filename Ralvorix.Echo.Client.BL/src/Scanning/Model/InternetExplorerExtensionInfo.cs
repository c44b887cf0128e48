/*
 * Carries the string settings of one Internet Explorer extension and writes them as nine
 * self-closing XML elements in a fixed order, one per line, with every value passed through
 * PrepareXmlValue.
 */
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class InternetExplorerExtensionInfo : IScanResult
    {
        public string Control { get; set; }

        public string ButtonText { get; set; }

        public string ClsId { get; set; }

        public string DefaultVisible { get; set; }

        public string Exec { get; set; }

        public string Hoticon { get; set; }

        public string Icon { get; set; }

        public string Menutext { get; set; }

        public string Tooltip { get; set; }

        /// <summary>
        /// Every property keeps the string form it was given, so DefaultVisible is written as
        /// stored rather than converted to a boolean. Element names mostly follow the properties,
        /// except that ButtonText becomes Buttontext and ClsId becomes CLSID.
        /// </summary>
        public string ToXml()
        {
            var sb = new StringBuilder();

            sb.AppendLine("<Control value=\"" + Control.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Buttontext value=\"" + ButtonText.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<CLSID value=\"" + ClsId.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<DefaultVisible value=\"" + DefaultVisible.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Exec value=\"" + Exec.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Hoticon value=\"" + Hoticon.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Icon value=\"" + Icon.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Menutext value=\"" + Menutext.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Tooltip value=\"" + Tooltip.PrepareXmlValue() + "\"/>");

            return sb.ToString();
        }
    }
}
