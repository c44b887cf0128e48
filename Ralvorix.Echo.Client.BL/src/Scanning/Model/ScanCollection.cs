/*
 * A list of scan records that is itself a scan result: ToXml joins the XML of each record in list
 * order, one per line, and an empty list gives an empty string.
 */
using System.Collections.Generic;
using System.Text;
using Ralvorix.Service.Domain;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class ScanCollection : List<IScanRecord>, IScanResult
    {
        public string ToXml()
        {
            var sb = new StringBuilder();

            foreach (var temp in this) sb.AppendLine(temp.ToXml());

            return sb.ToString();
        }
    }
}
