/*
 * Stores the metrics-sharing settings as an entity: whether metrics are allowed, web server and
 * server name, last error, and a nullable last sent date.
 */
using System;

namespace Ralvorix.Service.Domain.Privacy
{
    public class PrivacyConfiguration : IEntity
    {
        public PrivacyConfiguration()
        {
        }

        public int Id { get; set; }
        public bool AllowMetrics { get; set; }
        public int WebServer { get; set; }
        public string ServerName { get; set; }
        public string LastError { get; set; }
        public Nullable<DateTime> LastSentDate { get; set; }
    }
}
