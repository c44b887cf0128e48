/*
 * Models a SQL Server cluster with its nodes and writes one sqlservercluster XML fragment, with
 * each node's own fragment nested after the cluster name.
 */
using Ralvorix.Service.Utilities.Xml;

using System.Collections.Generic;
using System.Text;

namespace Ralvorix.Service.Domain.SQL_Server
{
    public class SqlServerCluster : IScanResult, IEntity
    {
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Starts as an empty list, so ToXml works on a new instance and writes only the name when
        /// no nodes were added.
        /// </summary>
        public List<SqlServerClusterNode> ClusterNodes { get; set; } = new List<SqlServerClusterNode>();

        public string ToXml()
        {
            StringBuilder s = new StringBuilder("<sqlservercluster>");
            s.AppendLine();

            s.AppendLine("<name>" + XmlUtils.PrepareXmlValue(Name) + "</name>");
            foreach (var n in ClusterNodes)
            {
                // Append rather than AppendLine, since each node's fragment already ends with a
                // line break.
                s.Append(n.ToXml());
            }

            s.AppendLine("</sqlservercluster>");
            return s.ToString();
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
