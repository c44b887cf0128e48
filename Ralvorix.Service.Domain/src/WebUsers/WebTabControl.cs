/*
 * Places a control on a tab at a row and column and keeps that control's state as an XML string.
 */
using System.Xml.Linq;

namespace Ralvorix.Service.Domain.WebUsers
{
	public class WebTabControl
	{
		public WebTabControl()
		{

		}

		public int Id { get; set; }

		public int TabId { get; set; }

		public int ControlId { get; set; }

		public int RowId { get; set; }

		public int ColumnId { get; set; }

		public string State { get; set; }

		/// <summary>
		/// Parses again on every read; null or blank State yields null.
		/// </summary>
		public XElement StateAsXElement => string.IsNullOrWhiteSpace(State)
			? null
			: XElement.Parse(State);
	}
}
