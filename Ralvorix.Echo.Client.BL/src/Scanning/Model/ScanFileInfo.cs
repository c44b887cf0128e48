/*
 * Records the result of looking for one file: a found flag plus its path, version, company, size
 * and three timestamps, written as eight XML elements.
 */
using System.Text;
using Ralvorix.Service.Domain;
using Ralvorix.Service.Utilities.Xml;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class ScanFileInfo : IScanResult
    {
        public bool IsFound { get; set; }
        public string FullPath { get; set; }
        public string Version { get; set; }
        public string CompanyName { get; set; }
        public string Filesize { get; set; }
        public string CreationDate { get; set; }
        public string LastAccessed { get; set; }
        public string LastModified { get; set; }

        public string ToXml()
        {
            var sb = new StringBuilder();

            // IsFound is written directly as 1 or 0, without ToXmlString or PrepareXmlValue,
            // unlike the boolean fields of other results.
            sb.AppendLine("<Found value=\"" + (IsFound ? "1" : "0") + "\"/>");
            sb.AppendLine("<FilePathFull value=\"" + FullPath.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<FileVersion value=\"" + Version.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<CompanyName value=\"" + CompanyName.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<Filesize value=\"" + Filesize.PrepareXmlValue() + "\"/>");
            // Size and dates are already strings here, so their format is whatever the code that
            // filled them chose; ToXml does not parse or reformat them.
            sb.AppendLine("<CreationDate value=\"" + CreationDate.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<LastAccessed value=\"" + LastAccessed.PrepareXmlValue() + "\"/>");
            sb.AppendLine("<LastModified value=\"" + LastModified.PrepareXmlValue() + "\"/>");

            return sb.ToString();
        }
    }
}
