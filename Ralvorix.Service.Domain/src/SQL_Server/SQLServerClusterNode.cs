/*
 * Models one node of a SQL Server cluster and renders it as an XML fragment. The fragment holds
 * only the name; Id, ClusterId and Cluster are left out.
 */
using Ralvorix.Service.Utilities.Xml;

using System.Text;

namespace Ralvorix.Service.Domain.SQL_Server
{
    public class SqlServerClusterNode : IScanResult, IEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public int ClusterId { get; set; }
        public SqlServerCluster Cluster { get; set; }

        /// <summary>
        /// SqlServerCluster.ToXml appends this fragment inside its own element, so node output
        /// always appears nested in the cluster's XML.
        /// </summary>
        public string ToXml()
        {
            StringBuilder s = new StringBuilder("<sqlservernode>");
            s.AppendLine();
            s.AppendLine("<name>" + XmlUtils.PrepareXmlValue(Name) + "</name>");
            s.AppendLine("</sqlservernode>");
            return s.ToString();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
