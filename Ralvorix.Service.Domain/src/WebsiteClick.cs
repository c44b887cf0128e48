using System;

namespace Ralvorix.Service.Domain
{
	/// <summary>
	/// One recorded dashboard click; Added and AddedUtc hold the same moment, in local time and in
	/// UTC.
	/// </summary>
	public class WebsiteClick
	{
		public WebsiteClick()
		{

		}

		/// <summary>
		///		Unique key
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		///		Website section
		/// </summary>
		public string WebsiteSection { get; set; }

		/// <summary>
		///		Clicktype: e.g. "pin" or "unpin"
		/// </summary>
		public string ClickType { get; set; }



		/// <summary>
		///		Time of person clicked.
		/// </summary>
		public DateTime Added { get; set; }

		/// <summary>
		///		Time of person clicked via UniversalTime.
		/// </summary>
		public DateTime AddedUtc { get; set; }

	}
}
