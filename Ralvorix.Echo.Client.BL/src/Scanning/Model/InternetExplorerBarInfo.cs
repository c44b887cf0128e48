using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    /// <summary>
    /// One Internet Explorer toolbar: its class id and the name registered for that class.
    /// </summary>
    public class InternetExplorerBarInfo : IScanResult
    {
        public string ClsId { get; set; }
        public string Name { get; set; }

        public string ToXml()
        {
            var sb = new StringBuilder();
            sb.AppendLine("<CLSID value=\"" + ClsId.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Name value=\"" + Name.PrepareXmlValue() + "\"/>");
            return sb.ToString();
        }
    }
}
