/*
 * Company configuration changes: ids of added groups, of deleted, enabled and disabled assets, and
 * a dictionary pairing group ids; each starts null.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Echo.Server.Domain.Model
{
    public class CompanyConfiguration
    {
        public List<Guid> AddedAssetGroupIds { get; set; }

        public List<Guid> DeletedAssetIds { get; set; }

        public List<Guid> EnabledAssetIds { get; set; }

        public List<Guid> DisabledAssetIds { get; set; }

        public Dictionary<Guid, Guid> ChangedAssetGroupIds { get; set; }
    }
}
