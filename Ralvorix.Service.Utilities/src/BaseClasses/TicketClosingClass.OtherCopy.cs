/*
 *  @name Ralvorix.Service.Utilities.Unopinionated.BaseClasses.TicketClosingClass
 *  @description (BaseClasses) Holds the settings used to close a ticket.
 *  @dependencies N/A
 */

namespace Ralvorix.Service.Utilities.BaseClasses
{
	/// <summary>
	/// All four values can still be changed after construction.
	/// </summary>
	public class TicketClosingClass
	{
		private int autocloseid;

		private int userid;

		private string subject;

		private bool addhistory;

		/// <summary>
		/// Assigns through the properties, so any logic added to the setters also runs here. The
		/// ids are not checked and subject may be null.
		/// </summary>
		public TicketClosingClass(int autocloseid, int userid, string subject, bool addhistory)
		{
			AutoCloseId = autocloseid;
			UserId = userid;
			Subject = subject;
			AddHistory = addhistory;
		}

		public int AutoCloseId
		{
			get
			{
				return autocloseid;
			}
			set
			{
				autocloseid = value;
			}
		}

		public int UserId
		{
			get
			{
				return userid;
			}
			set
			{
				userid = value;
			}
		}

		public string Subject
		{
			get
			{
				return subject;
			}
			set
			{
				subject = value;
			}
		}

		public bool AddHistory
		{
			get
			{
				return addhistory;
			}
			set
			{
				addhistory = value;
			}
		}
	}
}
