/*
 * Describes an SCCM server with its sites, name, domain and last scan date, linked to an Asset
 * through AssetId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Sccm;

public class SccmServer: IEntity
{
    public List<SccmSite> SccmSites { get; set; } = new();

    public SccmServer()
    {

    }

    [JsonIgnore]
    public int Id { get; set; }

    [JsonIgnore]
    public int? AssetId { get; set; }

    public DateTime? LastScanDate { get; set; }

    public string ServerName { get; set; }

    public string Domain { get; set; }

    [JsonIgnore]
    public Asset Asset { get; set; }
        
    /// <summary>
    /// Copies the keys and scalar fields but not the Asset reference. A shallow clone keeps an
    /// empty site list. A deep clone copies each site, and each site in turn deep-clones its
    /// assets.
    /// </summary>
    public SccmServer Clone(bool deepClone)
    {
        var clone = new SccmServer
        {
            Id = Id,
            AssetId = AssetId,
            LastScanDate = LastScanDate,
            ServerName = ServerName,
            Domain = Domain
        };

        if (deepClone)
        {
            clone.SccmSites = SccmSites.Select(x => x.Clone(true)).ToList();
        }

        return clone;
    }
}
