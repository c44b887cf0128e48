namespace Ralvorix.Scanning.Windows.Wmi
{
    /// <summary>
    /// Queries of the root\MSCluster namespace that the cluster scan runs.
    /// </summary>
    public static class WmiNamespaces
    {
        public const string MSCluster_Cluster = "SELECT Name, Fqdn FROM MSCluster_Cluster";
        public const string MSCluster_Node = "SELECT Name FROM MSCluster_Node";
        public const string MSCluster_NetworkInterface = "SELECT Address FROM MSCluster_NetworkInterface";
    }

    /// <summary>
    /// Property names read from the results of <see cref="WmiNamespaces"/>.
    /// </summary>
    public static class WmiProperties
    {
        public static class Cluster
        {
            public const string Name = "Name";
            public const string Fqdn = "Fqdn";
        }

        public static class ClusterNode
        {
            public const string Name = "Name";
        }

        public static class ClusterIpAddress
        {
            public const string Address = "Address";
            public const string Value = "Value";
        }
    }
}
