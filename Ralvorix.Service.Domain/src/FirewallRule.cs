/*
 * Holds one firewall rule as read by a scan, mostly as strings, with Active and Pcross as nullable
 * bools and Protocol as a nullable int. ToXml turns the rule into a block of XML elements, one per
 * property, each on its own line, in the same order as the properties are declared. Every value
 * goes through PrepareXmlValue before it is placed between its tags. The element names are fixed
 * literals, so renaming a property does not change the XML it writes.
 */
using System;
using System.Text;
using System.Text.Json;
using Ralvorix.Service.Utilities;
using Ralvorix.Service.Utilities.Strings;
using Ralvorix.Service.Utilities.Xml;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain
{
    public class FirewallRule : IScanResult
    {
        public string Version { get; set; }
        public string KeyName { get; set; }
        public string Name { get; set; }
        public string Action { get; set; }
        public bool? Active { get; set; }
        public string Dir { get; set; }
        public string Desc { get; set; }
        public string Luown { get; set; }
        public string AppPkgId { get; set; }
        public string EmbedCtxt { get; set; }
        public string Platform { get; set; }
        public string Platform2 { get; set; }
        public int? Protocol { get; set; }
        public string Profile { get; set; }
        public string Rport { get; set; }
        public string Ra4 { get; set; }
        public string Ra6 { get; set; }
        public string Svc { get; set; }
        public string Ttk2_22 { get; set; }
        public string Lport { get; set; }
        public string Icmp6 { get; set; }
        public string Edge { get; set; }
        public string Defer { get; set; }
        public string Ttk2_28 { get; set; }
        public string Icmp4 { get; set; }
        public string Ttk2_27 { get; set; }
        public string Lport2_10 { get; set; }
        public string La6 { get; set; }
        public string Luauth { get; set; }
        public string Rport2_10 { get; set; }
        public string Ttk { get; set; }
        public string Ra42 { get; set; }
        public string Ra62 { get; set; }
        public string Lport2_20 { get; set; }
        public string La4 { get; set; }
        public string Pfn { get; set; }
        public string App { get; set; }
        public string Lom { get; set; }
        public bool? Pcross { get; set; }

        /// <summary>
        /// The result has no enclosing root element and no declaration; it is a run of sibling
        /// elements, so a caller needing a whole document has to wrap it.
        /// </summary>
        public string ToXml()
        {
            var sb = new StringBuilder();
            // Values other than KeyName reach PrepareXmlValue as they are, which can be null.
            sb.AppendLine("<Version>" + Version.PrepareXmlValue() + "</Version>");
            // KeyName alone is turned from null into an empty string before being passed on.
            sb.AppendLine("<KeyName>" + (KeyName ?? string.Empty).PrepareXmlValue() + "</KeyName>");
            sb.AppendLine("<Name>" + Name.PrepareXmlValue() + "</Name>");
            sb.AppendLine("<Action>" + Action.PrepareXmlValue() + "</Action>");
            // A null Active gives a null string via ?., which still goes through PrepareXmlValue.
            // The opening tag carries a trailing space, so the element text begins with a space.
            sb.AppendLine("<Active> " + (Active?.ToXmlString()).PrepareXmlValue() + "</Active>");
            sb.AppendLine("<Dir>" + Dir.PrepareXmlValue() + "</Dir>");
            sb.AppendLine("<Desc>" + Desc.PrepareXmlValue() + "</Desc>");
            sb.AppendLine("<Luown>" + Luown.PrepareXmlValue() + "</Luown>");
            sb.AppendLine("<AppPkgId>" + AppPkgId.PrepareXmlValue() + "</AppPkgId>");
            sb.AppendLine("<EmbedCtxt>" + EmbedCtxt.PrepareXmlValue() + "</EmbedCtxt>");
            sb.AppendLine("<Platform>" + Platform.PrepareXmlValue() + "</Platform>");
            sb.AppendLine("<Platform2>" + Platform2.PrepareXmlValue() + "</Platform2>");
            // Protocol is formatted with ToString, not ToXmlString as the two bools are.
            sb.AppendLine("<Protocol>" + (Protocol?.ToString()).PrepareXmlValue() + "</Protocol>");
            sb.AppendLine("<Profile>" + Profile.PrepareXmlValue() + "</Profile>");
            sb.AppendLine("<Rport>" + Rport.PrepareXmlValue() + "</Rport>");
            sb.AppendLine("<Ra4>" + Ra4.PrepareXmlValue() + "</Ra4>");
            sb.AppendLine("<Ra6>" + Ra6.PrepareXmlValue() + "</Ra6>");
            sb.AppendLine("<Svc>" + Svc.PrepareXmlValue() + "</Svc>");
            sb.AppendLine("<Ttk2_22>" + Ttk2_22.PrepareXmlValue() + "</Ttk2_22>");
            sb.AppendLine("<Lport>" + Lport.PrepareXmlValue() + "</Lport>");
            sb.AppendLine("<Icmp6>" + Icmp6.PrepareXmlValue() + "</Icmp6>");
            // Edge is written between Icmp6 and Defer.
            sb.AppendLine("<Edge>" + Edge.PrepareXmlValue() + "</Edge>");
            sb.AppendLine("<Defer>" + Defer.PrepareXmlValue() + "</Defer>");
            sb.AppendLine("<Ttk2_28>" + Ttk2_28.PrepareXmlValue() + "</Ttk2_28>");
            sb.AppendLine("<Icmp4>" + Icmp4.PrepareXmlValue() + "</Icmp4>");
            sb.AppendLine("<Ttk2_27>" + Ttk2_27.PrepareXmlValue() + "</Ttk2_27>");
            sb.AppendLine("<Lport2_10>" + Lport2_10.PrepareXmlValue() + "</Lport2_10>");
            sb.AppendLine("<La6>" + La6.PrepareXmlValue() + "</La6>");
            sb.AppendLine("<Luauth>" + Luauth.PrepareXmlValue() + "</Luauth>");
            sb.AppendLine("<Rport2_10>" + Rport2_10.PrepareXmlValue() + "</Rport2_10>");
            sb.AppendLine("<Ttk>" + Ttk.PrepareXmlValue() + "</Ttk>");
            sb.AppendLine("<Ra42>" + Ra42.PrepareXmlValue() + "</Ra42>");
            sb.AppendLine("<Ra62>" + Ra62.PrepareXmlValue() + "</Ra62>");
            sb.AppendLine("<Lport2_20>" + Lport2_20.PrepareXmlValue() + "</Lport2_20>");
            sb.AppendLine("<La4>" + La4.PrepareXmlValue() + "</La4>");
            sb.AppendLine("<Pfn>" + Pfn.PrepareXmlValue() + "</Pfn>");
            sb.AppendLine("<App>" + App.PrepareXmlValue() + "</App>");
            sb.AppendLine("<Lom>" + Lom.PrepareXmlValue() + "</Lom>");
            // As with Active, the space after the opening tag becomes part of the element text.
            sb.AppendLine("<Pcross> " + (Pcross?.ToXmlString()).PrepareXmlValue() + "</Pcross>");
            // AppendLine ends every element, including the last, with Environment.NewLine.
            return sb.ToString();
        }
    }

}
