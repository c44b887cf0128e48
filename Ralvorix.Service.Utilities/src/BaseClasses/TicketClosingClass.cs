/*
 * Holds an auto-close id, a user id, a subject and an add-history flag, all set by the constructor
 * and each still writable through its public setter.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    public class TicketClosingClass
    {
        
        public TicketClosingClass(int autocloseid, int userid, string subject, bool addhistory)
        {
            AutoCloseId = autocloseid;
            UserId = userid;
            Subject = subject;
            AddHistory = addhistory;
        }

        public int AutoCloseId { get; set; }

        public int UserId { get; set; }

        public string Subject { get; set; }

        public bool AddHistory { get; set; }
    }
}
