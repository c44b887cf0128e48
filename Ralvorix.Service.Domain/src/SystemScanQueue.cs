/*
 * One queue entry: a long ScanId, a server name, a ScanQueueType value and a scan target string.
 */
using Ralvorix.Service.Domain.Enums;

namespace Ralvorix.Service.Domain
{
    public class SystemScanQueue
    {
        public long ScanId { get; set; }

        public string ServerName { get; set; }

        public ScanQueueType Type { get; set; }

        public string ScanTarget { get; set; }
    }
}
