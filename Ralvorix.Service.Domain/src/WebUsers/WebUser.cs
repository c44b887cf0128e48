/*
 * Pairs a user name with a page id; holds no logic.
 */
namespace Ralvorix.Service.Domain.WebUsers
{
	public class WebUser
	{
		public WebUser()
		{

		}
		
		public int PageId {  get; set; }
		
		public string UserName { get; set; }
    }
}
