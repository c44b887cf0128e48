/*
 * Bundles one outgoing ticket email with the account to send it from, the ticket and history IDs
 * it belongs to, flags for which records to update, a timestamp, a retry counter, the last error
 * text and the outgoing protocol. The constructor routes every argument through the matching
 * property setter, and Clone copies the current property values into a new instance.
 */
using System;
using Ralvorix.Service.Domain.Helpdesk.Enums;
using Rebex.Mail;

namespace Ralvorix.Service.Domain.Helpdesk
{
    public class TicketMail
    {
        //Private variables
        private EmailAccount email;
        private MailMessage eMail;
        private int ticketId;
        private int histid;
        private bool updateTicket;
        private bool updateHist;
        private DateTime date;
        private int retries;
        private String error;
        private OutgoingMailProtocol protocol;

        //Constructor
        public TicketMail(EmailAccount account, MailMessage email, int ticketId, int histid, bool updateTicket, bool updateHist, DateTime date, int retries, String error, OutgoingMailProtocol protocol)
        {
            Email = account;
            MailMessage = email;
            TicketId = ticketId;
            HistId = histid;
            UpdateTicket = updateTicket;
            UpdateHistory = updateHist;
            Date = date;
            Retries = retries;
            Error = error;
            Protocol = protocol;
        }

        #region [Properties]

        public EmailAccount Email
        {
            get { return email; }
            set { email = value; }
        }

        public MailMessage MailMessage
        {
            get { return eMail; }
            set { eMail = value; }
        }

        public int TicketId
        {
            get { return ticketId; }
            set { ticketId = value; }
        }

        public int HistId
        {
            get { return histid; }
            set { histid = value; }
        }

        public bool UpdateTicket
        {
            get { return updateTicket; }
            set { updateTicket = value; }
        }

        public bool UpdateHistory
        {
            get { return updateHist; }
            set { updateHist = value; }
        }

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        public int Retries
        {
            get { return retries; }
            set { retries = value; }
        }

        public String Error
        {
            get { return error; }
            set { error = value; }
        }

        public OutgoingMailProtocol Protocol
        {
            get { return protocol; }
            set { protocol = value; }
        }
        #endregion

        // Clone(): Return a new TicketMail with the same, current data
        public TicketMail Clone()
        {
            // Shallow copy: the EmailAccount and MailMessage references are passed as they are, so
            // a change made to the message through the clone is seen by the original. Value-type
            // fields such as Retries and Date change independently on each copy.
            return new TicketMail(Email, MailMessage, TicketId, HistId, UpdateTicket, UpdateHistory, Date, Retries, Error, Protocol);
        }
    }
}
