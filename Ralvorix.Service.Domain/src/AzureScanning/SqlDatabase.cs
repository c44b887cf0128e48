/*
 * Describes a database on a scanned SQL server, linked through SqlServerId. It holds status,
 * edition, collation, sizes in bytes as 64-bit values, and nullable creation and restore dates.
 */
using System;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class SqlDatabase : AzureBaseType
    {
        public SqlDatabase()
        {
        }

        public int SqlServerId { get; set; }

        public string Status { get; set; }
        public string Collation { get; set; }
        public string ElasticPoolName { get; set; }
        public string Edition { get; set; }
        public DateTime? CreationDate { get; set; }
        public long MaxSizeBytes { get; set; }
        public long DatabaseSizeBytes { get; set; }
        public bool IsDataWarehouse { get; set; }
        public DateTime? LastRestoreDate { get; set; }
        public DateTime? EarliestRestoreDate { get; set; }
    }
}
