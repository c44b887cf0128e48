/*
 * Data describing a Windows OS entry: code, name, image, numeric code and sort order.
 */
namespace Ralvorix.Service.Domain
{
	public class WindowsOs
	{
		public WindowsOs()
		{

		}

		public string OsCode { get; set; }

		public string OsName { get; set; }

		public string Image { get; set; }

		public long? OsCodeNumeric { get; set; } = 0;

		public int SortOrder { get; set; }
	}
}
