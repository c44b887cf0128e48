/*
 * Holds the file sizes and name of one database on a scanned SQL Server and writes them as a
 * database XML fragment. Only the three size values and the name are written; the ids, the
 * SqlServer link and Lastchanged stay out of the XML.
 */
using Ralvorix.Service.Utilities.Xml;

using System;
using System.Text;

namespace Ralvorix.Service.Domain.SQL_Server
{
    public class SqlServerDatabase : IScanResult
    {
        public SqlServer SqlServer { get; set; }
        public long SqlDatabaseId { get; set; }
        public long SqlServerId { get; set; }
        public long? DataFilesSizeKb { get; set; }
        public long? LogFilesSizeKb { get; set; }
        public long? LogFilesUsedSizeKb { get; set; }
        public string Name { get; set; }
        public DateTime? Lastchanged { get; set; }

        public string ToXml()
        {
            StringBuilder s = new StringBuilder("<database>");
            s.AppendLine();

            // A null size interpolates as an empty string, so the element is still written but
            // empty; a value of 2048 gives <datafilessizekb>2048</datafilessizekb>.
            s.AppendLine($"<datafilessizekb>{DataFilesSizeKb}</datafilessizekb>");
            s.AppendLine($"<logfilessizekb>{LogFilesSizeKb}</logfilessizekb>");
            s.AppendLine($"<logfilesusedsizekb>{LogFilesUsedSizeKb}</logfilesusedsizekb>");
            // Name goes through XmlUtils.PrepareXmlValue, while the numeric sizes are written
            // unchanged.
            s.AppendLine("<name>" + XmlUtils.PrepareXmlValue(Name) + "</name>");

            s.AppendLine("</database>");
            return s.ToString();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
