/*
 * Describes one mapped network drive and writes it as three XML elements, joining the domain and
 * the user into a single account name.
 */
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class MappedDrive : IScanResult
    {
        public string DriveLetter { get; set; }
        public string UserName { get; set; }
        public string UserDomain { get; set; }
        public string RemotePath { get; set; }

        #region IScanResult Members

        public string ToXml()
        {
            var sb = new StringBuilder();

            // A colon is added after the prepared value, so a DriveLetter of "Z" is written as
            // "Z:", and a stored "Z:" would come out as "Z::".
            sb.AppendLine("<Driveletter value=\"" + DriveLetter.PrepareXmlValue() + ":\"/>");
            sb.AppendLine("<UserName value=\"" + (UserDomain + "\\" + UserName).PrepareXmlValue() + "\"/>");
            sb.AppendLine("<RemotePath value=\"" + RemotePath.PrepareXmlValue() + "\"/>");

            return sb.ToString();
        }

        #endregion
    }
}
