/*
 * Plain data for one page tab: its name, page, template, sort position, and a global flag and a
 * helpdesk flag.
 */
namespace Ralvorix.Service.Domain.WebUsers
{
	public class WebTab
	{
		public WebTab()
		{

		}

		public int TabId { get; set; }

		public string TabName { get; set; }

		public int PageId { get; set; }

		public int TemplateId { get; set; }

		public int Sortorder { get; set; }

		public bool GlobalTabs { get; set; }

		public bool? Helpdesk { get; set; } = false;
	}
}
