/*
 * Holds a list of scan records and serializes them by joining each record's own XML, one per line,
 * with no enclosing root element.
 */
using Ralvorix.Scanning.Windows.Wmi.Interfaces;
using Ralvorix.Service.Domain;
using System.Collections.Generic;
using System.Text;

namespace Ralvorix.Scanning.Windows.Wmi.Models
{
    public class ScanCollection : List<IScanRecord>, IScanResult
    {
        public string ToXml()
        {
            var xmlBuilder = new StringBuilder();
            foreach (var record in this)
            {
                xmlBuilder.AppendLine(record.ToXml());
            }

            // An empty collection yields an empty string.
            return xmlBuilder.ToString();
        }
    }
}
