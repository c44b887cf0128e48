/*
 * Represents one access entry, a trustee with read, write and full access flags and a deny
 * setting, written as six XML elements.
 */
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class PermissionInfo : IScanResult
    {
        public string Name { get; set; }
        public string Trustee { get; set; }
        public bool ReadAccess { get; set; }
        public bool WriteAccess { get; set; }
        public bool FullAccess { get; set; }
        public string DenyAccess { get; set; }

        public string ToXml()
        {
            var sb = new StringBuilder();

            sb.AppendLine("<Name value=\"" + Name.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<trustee value=\"" + Trustee.PrepareXmlValue() + "\"/>");
            // The three booleans go through ToXmlString before PrepareXmlValue, while DenyAccess
            // is a string and is written as stored. Apart from Name, these element names start in
            // lower case.
            sb.AppendLine("<readAccess value=\"" + ReadAccess.ToXmlString().PrepareXmlValue() + "\"/>");
            sb.AppendLine("<writeAccess value=\"" + WriteAccess.ToXmlString().PrepareXmlValue() + "\"/>");
            sb.AppendLine("<fullAccess value=\"" + FullAccess.ToXmlString().PrepareXmlValue() + "\"/>");
            sb.AppendLine("<denyAccess value=\"" + DenyAccess.PrepareXmlValue() + "\"/>");

            return sb.ToString();
        }
    }
}
