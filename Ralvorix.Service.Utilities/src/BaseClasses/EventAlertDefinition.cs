/*
 * Describes an alert rule as an ID, a name, mail recipients and a list of EventAlertFilter
 * conditions, all plain get/set members.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    using System.Collections.Generic;
    using System.Diagnostics;

    public class EventAlertDefinition
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string alertName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<EventAlertFilter> filters;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int id;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string mailRecipients;

        /// <summary>
        /// Starting with an empty list lets callers add filters at once; the Filters setter can
        /// still replace it with null or with a list shared elsewhere.
        /// </summary>
        public EventAlertDefinition()
        {
            this.filters = new List<EventAlertFilter>();
        }

        public string Alertname
        {
            get
            {
                return this.alertName;
            }
            set
            {
                this.alertName = value;
            }
        }

        /// <summary>
        /// The getter hands out the live list, so changes made through it alter this definition
        /// directly.
        /// </summary>
        public List<EventAlertFilter> Filters
        {
            get
            {
                return this.filters;
            }
            set
            {
                this.filters = value;
            }
        }

        /// <summary>
        /// ID defaults to 0 until set, and nothing here checks that it is unique.
        /// </summary>
        public int ID
        {
            get
            {
                return this.id;
            }
            set
            {
                this.id = value;
            }
        }

        public string MailRecipients
        {
            get
            {
                return this.mailRecipients;
            }
            set
            {
                this.mailRecipients = value;
            }
        }
    }
}
