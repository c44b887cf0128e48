/*
 * Holds the data of one helpdesk ticket as a plain mutable object. Each property reads and writes
 * its own backing field, with no validation, no derived values and no link between properties.
 * Reference-type members, including the lists and the address collection, start as null, so code
 * that fills a ticket must assign them before adding items. Numeric IDs start at 0 and flags at
 * false.
 */
using System;
using System.Collections.Generic;
using Rebex.Mime.Headers;

namespace Ralvorix.Service.Domain.Helpdesk
{
    public class Ticket
    {
        #region [Properties]

        private string _subject = null;
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        private string _replySubject = null;
        public string ReplySubject
        {
            get { return _replySubject; }
            set { _replySubject = value; }
        }

        private string _body = null;
        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }

        private int _priority = 0;
        public int Priority
        {
            get { return _priority; }
            set { _priority = value; }
        }

        private int _ticketStateId = 0;
        public int TicketStateId
        {
            get { return _ticketStateId; }
            set { _ticketStateId = value; }
        }

        private int _fromUserId = 0;
        public int FromUserId
        {
            get { return _fromUserId; }
            set { _fromUserId = value; }
        }

        /// <summary>
        /// Nullable, unlike the other IDs, so it stays null until assigned, and null is distinct
        /// from an ID of 0.
        /// </summary>
        private int? _agentId = null;
        public int? AgentId
        {
            get { return _agentId; }
            set { _agentId = value; }
        }

        /// <summary>
        /// Nullable like AgentId, so an unset team is null rather than 0.
        /// </summary>
        private int? _teamId = null;
        public int? TeamId
        {
            get { return _teamId; }
            set { _teamId = value; }
        }

        private int _ticketTypeId = 0;
        public int TicketTypeId
        {
            get { return _ticketTypeId; }
            set { _ticketTypeId = value; }
        }

        private int _source = 0;
        public int Source
        {
            get { return _source; }
            set { _source = value; }
        }

        private bool _flagged = false;
        public bool Flagged
        {
            get { return _flagged; }
            set { _flagged = value; }
        }

        private int _accountId = 0;
        public int AccountId
        {
            get { return _accountId; }
            set { _accountId = value; }
        }

        private string _replyAddress = null;
        public string ReplyAddress
        {
            get { return _replyAddress; }
            set { _replyAddress = value; }
        }

        private bool _serviceChange = false;
        public bool ServiceChange
        {
            get { return _serviceChange; }
            set { _serviceChange = value; }
        }

        private bool _websiteChange = false;
        public bool WebsiteChange
        {
            get { return _websiteChange; }
            set { _websiteChange = value; }
        }

        /// <summary>
        /// Address collection type from the Rebex MIME header library; it is null until assigned,
        /// so readers must check it before enumerating.
        /// </summary>
        private MailAddressCollection _toAddresses = null;
        public MailAddressCollection ToAddresses
        {
            get { return _toAddresses; }
            set { _toAddresses = value; }
        }

        /// <summary>
        /// default(DateTime) is DateTime.MinValue, so a ticket whose date was never set reports
        /// that value; the setter does not tie this date to Flagged.
        /// </summary>
        private DateTime _flaggedDate = default(DateTime);
        public DateTime FlaggedDate
        {
            get { return _flaggedDate; }
            set { _flaggedDate = value; }
        } 

        /// <summary>
        /// Starts as null rather than empty, so a caller must assign a list before calling Add, or
        /// a NullReferenceException follows.
        /// </summary>
        private List<Task> _taskList = null;
        public List<Task> TaskList
        {
            get { return _taskList; }
            set { _taskList = value; }
        }

        private bool _isPersonal = false;
        public bool IsPersonal
        {
            get { return _isPersonal; }
            set { _isPersonal = value; }
        }

        private string _aliasEmail = null;
        public string AliasEmail
        {
            get { return _aliasEmail; }
            set { _aliasEmail = value; }
        }

        /// <summary>
        /// Null by default like TaskList; being a List and not a set, it does not prevent duplicate
        /// IDs.
        /// </summary>
        private List<int> _subscriberIdList = null;
        public List<int> SubscriberIdList
        {
            get { return _subscriberIdList; }
            set { _subscriberIdList = value; }
        }

        #endregion
    }
}
