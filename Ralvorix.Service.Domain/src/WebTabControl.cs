/*
 * Holds five integer ids plus a state string that can be read back as parsed XML.
 */
using System.Xml.Linq;

namespace Ralvorix.Service.Domain
{
    public class WebTabControl
    {
        private string state;

        public int Id { get; set; }
        public int TabId { get; set; }
        public int ControlId { get; set; }
        public int RowId { get; set; }
        public int ColumnId { get; set; }

        public string State {
            get { return this.state; }
            set { this.state = value; }
        }
        public XElement StateAsXElement
        {
            get
            {
                // Blank state gives null; other text is reparsed on every read, so malformed XML
                // throws here, not when State is set.
                if (string.IsNullOrWhiteSpace(this.State)) { return null; }
                return XElement.Parse(this.State);
            }
        }
    }
}
