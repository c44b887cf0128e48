/*
 * Describes a scanned SQL server tied to a resource group and an asset, with its databases.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class AzureSqlServer : AzureBaseType, IHasResourceGroup
    {
        public AzureSqlServer()
        {
            SqlDatabases = new List<SqlDatabase>();
        }

        /// <inheritdoc />
        public int ResourceGroupId { get; set; }

        public int AssetId { get; set; }
        public Asset Asset { get; set; }

        /// <summary>
        /// The list starts empty rather than null, so callers can add databases without a null
        /// check.
        /// </summary>
        public List<SqlDatabase> SqlDatabases { get; set; }

        public string State { get; set; }
        public string AdministratorLogin { get; set; }
        public string Fqdn { get; set; }
        public string Version { get; set; }
    }
}
