/*
 * Describes a scanned disk in a resource group, with its size, storage type, OS and creation
 * details. Zones is a list kept in step with the ZonesInternal string, which is the stored form
 * because Zones is NotMapped. Each setter rebuilds the other through MappingHelpers, using the
 * comma ListSeparator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Ralvorix.Service.Domain.AzureScanning
{
    public class Disk : AzureBaseType, IHasResourceGroup
    {
        public Disk()
        {
        }

        /// <inheritdoc />
        public int ResourceGroupId { get; set; }


        public string CreationMethod { get; set; }

        public int? DiskSizeGb { get; set; }

        public string StorageAccountType { get; set; }

        public string OsType { get; set; }

        public string CreationSourceType { get; set; }

        public DateTime? TimeCreated { get; set; }
        private IList<string> _zones;
        [NotMapped]
        public IList<string> Zones
        {
            get { return _zones; }
            set
            {
                _zones = value;
                // Reassign the whole list to resync; adding to it in place leaves ZonesInternal
                // stale.
                _zonesInternal = MappingHelpers.GetStringFromList(_zones, ListSeparator);
            }
        }

        private string _zonesInternal;
        public string ZonesInternal
        {
            get { return _zonesInternal; }
            set
            {
                _zonesInternal = value;
                _zones = MappingHelpers.GetListFromString(_zonesInternal, ListSeparator);
            }
        }
    }
}
