/*
 * Records a service tied to a scanned SQL Server, with its state, startup type and instance id,
 * and writes it as a service XML fragment. Id, SqlServerId and the SqlServer link are not included
 * in the XML.
 */
using Ralvorix.Service.Domain.SQL_Server.Enums;
using Ralvorix.Service.Utilities.Xml;

using System.Text;

namespace Ralvorix.Service.Domain.SQL_Server
{
    public class SqlServerService : IScanResult
    {
        public int Id { get; set; }
        public long SqlServerId { get; set; }
        public SqlServer SqlServer { get; set; }
        public ServiceState? State { get; set; }
        public ServiceStartupType? StartupType { get; set; }
        public string Name { get; set; }
        public string InstanceId { get; set; }

        public string ToXml()
        {
            StringBuilder s = new StringBuilder("<service>");
            s.AppendLine();
            s.AppendLine("<name>" + XmlUtils.PrepareXmlValue(Name) + "</name>");
            // Enum values are written as their underlying number, not their name, and a null value
            // gives an empty element; a StartupType whose value is 2 writes
            // <startuptype>2</startuptype>.
            s.AppendLine("<startuptype>" + (StartupType.HasValue ? ((int)StartupType).ToString() : string.Empty) + "</startuptype>");
            s.AppendLine("<state>" + (State.HasValue ? ((int)State).ToString() : string.Empty) + "</state>");
            // InstanceId passes through the same XmlUtils.PrepareXmlValue call as Name.
            s.AppendLine("<instanceid>" + XmlUtils.PrepareXmlValue(InstanceId) + "</instanceid>");
            s.AppendLine("</service>");
            return s.ToString();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
