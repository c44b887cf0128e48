/*
 * Describes one SQL Server database by its name and by file sizes in kilobytes, stored as strings,
 * and writes it as a DATABASE element with four children.
 */
using System.Text;
using Ralvorix.Echo.Client.Tools;
using MyStrings = Ralvorix.Service.Utilities.Strings.MyStrings;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class SqlDatbaseInfo : IScanResult
    {
        public string DataFilesSizeKb { get; set; }
        public string LogFilesSizeKb { get; set; }
        public string LogFilesUsedSizeKb { get; set; }
        public string Name { get; set; }

        public string ToXml()
        {
            var sb = new StringBuilder();

            sb.AppendLine("<DATABASE>");
            sb.AppendLine("<dataFilesSizeKb value=\"" + DataFilesSizeKb.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<logFilesSizeKb value=\"" + LogFilesSizeKb.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<logFilesUsedSizeKb value=\"" + LogFilesUsedSizeKb.PrepareXmlValue() + "\"/>");
            // Only the name is trimmed, through MyStrings.Trim; the size strings are written as
            // stored. The block ends with a newline, which lets SqlServerInfo append databases one
            // after another without adding line breaks.
            sb.AppendLine("<name value=\"" + MyStrings.Trim(Name).PrepareXmlValue() + "\"/>");
            sb.AppendLine("</DATABASE>");

            return sb.ToString();
        }
    }
}
