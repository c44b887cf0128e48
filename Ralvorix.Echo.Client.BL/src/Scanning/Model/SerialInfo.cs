/*
 * Holds a product's name, identifier and serial key and writes them as Product, ProductID and
 * ProductKey elements, one per line, each prepared with PrepareXmlValue.
 */
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class SerialInfo : IScanResult
    {
        public string ProductName { get; set; }
        public string ProductId { get; set; }
        public string ProductSerial { get; set; }

        #region IScanResult Members

        public string ToXml()
        {
            var sb = new StringBuilder();

            sb.AppendLine("<Product value=\"" + ProductName.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<ProductID value=\"" + ProductId.PrepareXmlValue() + "\"/>");
            // ProductSerial is written under the ProductKey element name.
            sb.AppendLine("<ProductKey value=\"" + ProductSerial.PrepareXmlValue() + "\"/>");

            return sb.ToString();
        }

        #endregion
    }
}
