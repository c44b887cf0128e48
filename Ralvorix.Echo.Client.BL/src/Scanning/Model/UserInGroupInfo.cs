/*
 * Records one member of a group, with the group, domain, user name and account type, and whether
 * the group counts as the administrators group, written as five XML elements.
 */
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class UserInGroupInfo : IScanResult
    {
        public bool IsAdminGroup { get; set; }
        public string GroupName { get; set; }
        public string DomainName { get; set; }
        public string UserName { get; set; }
        public string AccountType { get; set; }

        public string ToXml()
        {
            var sb = new StringBuilder();

            // The admin flag goes through ToXmlString only, without PrepareXmlValue, unlike the
            // string fields below it.
            sb.AppendLine("<Admingroup value=\"" + (IsAdminGroup).ToXmlString() + "\"/>");
            sb.AppendLine("<Groupname value=\"" + GroupName.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Domainname value=\"" + DomainName.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<UserName value=\"" + UserName.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<AccountType value=\"" + AccountType.PrepareXmlValue() + "\"/>");

            return sb.ToString();
        }
    }
}
