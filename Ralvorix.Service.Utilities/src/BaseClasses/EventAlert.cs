/*
 * Carries one event record: the alert and asset it belongs to, event type, code, log file, source,
 * message, user, time and the mail recipients for it. Every member is a plain get/set pair with no
 * checks, and only the time is a value type.
 */
namespace Ralvorix.Service.Utilities.BaseClasses
{
    using System;
    using System.Diagnostics;

    public class EventAlert
    {
        /// <summary>
        /// The string fields have no initializer, so they read as null, not empty, until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string alertName;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string assetUnique;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string eventType;
        /// <summary>
        /// Recipients are held as one string; nothing here splits it or checks its format.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string mailRecipients;
        /// <summary>
        /// The event code is kept as text, so "0042" and "42" stay distinct and no numeric parsing
        /// happens here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string eventCode;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string logFile;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string message;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string sourceName;
        /// <summary>
        /// Defaults to DateTime.MinValue when never set; the setter keeps the value and its Kind as
        /// given, with no conversion to UTC or local time.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DateTime timeGenerated;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string user;

        /// <summary>
        /// Property names differ in casing from their fields (Alertname for alertName), so code
        /// that looks members up by name must use the property spelling.
        /// </summary>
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

        public string AssetUnique
        {
            get
            {
                return this.assetUnique;
            }
            set
            {
                this.assetUnique = value;
            }
        }

        public string Eventtype
        {
            get
            {
                return this.eventType;
            }
            set
            {
                this.eventType = value;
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

        public string Eventcode
        {
            get
            {
                return this.eventCode;
            }
            set
            {
                this.eventCode = value;
            }
        }

        public string Logfile
        {
            get
            {
                return this.logFile;
            }
            set
            {
                this.logFile = value;
            }
        }

        public string Message
        {
            get
            {
                return this.message;
            }
            set
            {
                this.message = value;
            }
        }

        public string Sourcename
        {
            get
            {
                return this.sourceName;
            }
            set
            {
                this.sourceName = value;
            }
        }

        public DateTime Timegenerated
        {
            get
            {
                return this.timeGenerated;
            }
            set
            {
                this.timeGenerated = value;
            }
        }

        public string User
        {
            get
            {
                return this.user;
            }
            set
            {
                this.user = value;
            }
        }
    }
}
