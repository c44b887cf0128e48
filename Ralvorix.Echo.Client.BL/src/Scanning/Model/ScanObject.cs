/*
 * Names a group of scan records: ToXml wraps the XML of its ScanCollection in an element called
 * Name. A collection can hold further ScanObjects, so groups can nest to any depth.
 */
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class ScanObject : IScanRecord
    {
        public string Name { get; set; }
        public ScanCollection ScanCollection { get; set; }

        #region IScanRecord Members

        public string ToXml()
        {
            var sb = new StringBuilder();

            // ScanCollection must be set, because ToXml is called on it directly.
            sb.AppendLine("<" + Name + ">");
            sb.AppendLine(ScanCollection.ToXml());
            sb.AppendLine("</" + Name + ">");

            return sb.ToString();
        }

        #endregion
    }
}
