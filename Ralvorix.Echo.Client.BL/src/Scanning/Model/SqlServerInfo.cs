/*
 * Describes one SQL Server instance and its databases. ToXml writes a SERVER element that holds
 * ten instance properties as children, followed by the DATABASE block of each entry in Databases,
 * in list order.
 */
using System.Collections.Generic;
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class SqlServerInfo : IScanResult
    {
        public string DataPath { get; set; }
        public string FileVersion { get; set; }
        public string InstallPath { get; set; }
        /// <summary>
        /// isWow64 is a string, not a boolean, and is written exactly as stored after preparation.
        /// </summary>
        public string isWow64 { get; set; }
        public string Language { get; set; }
        public string SkuName { get; set; }
        public string SpLevel { get; set; }
        public string Version { get; set; }
        public string DisplayVersion { get; set; }
        public string ServiceName { get; set; }

        public string ToXml()
        {
            var sb = new StringBuilder();

            sb.AppendLine("<SERVER>");
            sb.AppendLine("<dataPath value=\"" + DataPath.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<fileVersion value=\"" + FileVersion.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<installPath value=\"" + InstallPath.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<isWow64 value=\"" + isWow64.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<language value=\"" + Language.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<skuName value=\"" + SkuName.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<spLevel value=\"" + SpLevel.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<version value=\"" + Version.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<displayVersion value=\"" + DisplayVersion.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<serviceName value=\"" + ServiceName.PrepareXmlValue() + "\"/>");
            // Append is enough because each SqlDatbaseInfo block already ends with a newline. An
            // empty Databases list leaves a SERVER element that holds only the instance
            // properties.
            foreach (var temp in Databases) sb.Append(temp.ToXml());
            sb.AppendLine("</SERVER>");

            return sb.ToString();
        }

        /// <summary>
        /// Starts as an empty list so that a server with no databases can be written without a null
        /// check; assigning null would make the loop in ToXml throw.
        /// </summary>
        public List<SqlDatbaseInfo> Databases { get; set; } = new List<SqlDatbaseInfo>();
    }
}
