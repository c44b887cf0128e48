/*
 * Describes one Hyper-V event-log entry tied to a scanned host, optional source and destination
 * hosts and an optional guest. It renders the action, creation time, event ID, level and message
 * text as an eventlog XML element.
 */
using System;

namespace Ralvorix.Service.Domain.HyperV
{
    public class HyperVLog : IScanResult
    {
        public int Id { get; set; }

        public int? HyperVHostScannedId { get; set; }

        public Asset HyperVHostScanned { get; set; }

        public int? HyperVHostSourceId { get; set; }

        public Asset HyperVHostSource { get; set; }

        public int? HyperVHostDestinationId { get; set; }

        public Asset HyperVHostDestination { get; set; }

        public int? HyperVGuestId { get; set; }

        public HyperVGuest HyperVGuest { get; set; }

        public DateTime EventTimeCreated { get; set; }
        
        public int EventId { get; set; }
        
        public int EventLevelId { get; set; }

        public int? EventMessageId { get; set; }
        
        public NtlogMessage NtlogMessage { get; set; }

        public DateTime LastChanged { get; set; }

        /// <summary>
        /// Defaults to None rather than null. ToXml reads Action.Value, which throws
        /// InvalidOperationException if the property has been set to null.
        /// </summary>
        public Enums.LogAction? Action { get; set; } = Enums.LogAction.None;

        /// <summary>
        /// NotMapped excludes it from database mapping, and ToXml does not write it; the message
        /// comes from NtlogMessage instead.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.NotMapped]
        public string MessageContent { get; set; }

        public string ToXml()
        {
            var xml = new System.Text.StringBuilder("<eventlog>");

            xml.AppendLine();
            xml.AppendLine($"\t<action>{(int)Action.Value}</action>");
            xml.AppendLine("\t<eventtimecreated>" + Utilities.Xml.XmlUtils.PrepareXmlValue(EventTimeCreated.ToString(System.Globalization.CultureInfo.InvariantCulture)) + "</eventtimecreated>");
            xml.AppendLine($"\t<eventid>{EventId}</eventid>");
            xml.AppendLine($"\t<eventlevelid>{EventLevelId}</eventlevelid>");
            // NtlogMessage must be loaded before ToXml is called, since a null reference here
            // throws NullReferenceException.
            xml.AppendLine("\t<eventmessage>" + Utilities.Xml.XmlUtils.PrepareXmlValue(NtlogMessage.Message) + "</eventmessage>");
            
            xml.AppendLine("</eventlog>");

            return xml.ToString();

        }

        /// <summary>
        /// Returns an empty string, not null.
        /// </summary>
        public override string ToString()
        {
            return string.Empty;
        }
    }
}
