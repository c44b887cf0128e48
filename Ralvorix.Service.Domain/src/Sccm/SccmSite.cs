/*
 * Describes an SCCM site within a server and holds the assets reported for it. Clone copies the
 * site, and with deepClone it also copies the assets. Equals and GetHashCode both use Id,
 * SccmServerId, BuildNumber and the four text fields, and both treat the text without regard to
 * case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Utilities.Strings;
using Newtonsoft.Json;

namespace Ralvorix.Service.Domain.Sccm;

public class SccmSite: IEntity
{
    public List<SccmAsset> SccmAssets { get; set; } = new();

    public SccmSite()
    {
        
    }

    [JsonIgnore]
    public int Id { get; set; }

    [JsonIgnore]
    public int SccmServerId { get; set; }

    public string Code { get; set; }

    public string Name { get; set; }

    public string Version { get; set; }

    public int? BuildNumber { get; set; }

    public string Status { get; set; }

    [JsonIgnore]
    public SccmServer SccmServer { get; set; }

    /// <summary>
    /// Copies the keys and fields but not the SccmServer reference; a shallow clone has an empty
    /// asset list.
    /// </summary>
    public SccmSite Clone(bool deepClone)
    {
        var clone = new SccmSite
        {
            Id = Id,
            SccmServerId = SccmServerId,
            BuildNumber = BuildNumber,
            Code = Code,
            Name = Name,
            Status = Status,
            Version = Version
        };

        if (deepClone)
        {
            clone.SccmAssets = SccmAssets.Select(x => x.Clone(true)).ToList();
        }

        return clone;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }

        if (ReferenceEquals(this, obj))
        {
            return true;
        }

        if (obj is SccmSite site)
        {
            // Text fields compare without case, and GetHashCode hashes them without case too.
            return site.Id.Equals(Id) && site.Code.CaseInsensitiveEquals(Code) && site.Name.CaseInsensitiveEquals(Name) &&
                   site.Status.CaseInsensitiveEquals(Status) && site.Version.CaseInsensitiveEquals(Version) && site.BuildNumber.Equals(BuildNumber) && site.SccmServerId.Equals(SccmServerId);
        }

        return false;
    }

    public override int GetHashCode()
    {
        // Folds the fields in order, multiplying by 397 and XOR-ing the next field, with null text
        // adding 0 and a null BuildNumber hashing to 0. For example, Id 1 and SccmServerId 2 give
        // (1 * 397) ^ 2 = 399, and the next step multiplies 399 by 397 to get 158403.
        return ((((((((Id * 397) ^ SccmServerId) * 397) ^ (Code != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(Code) : 0)) * 397) ^
                 (Name != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name) : 0)) * 397 ^ (Version != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(Version) : 0)) * 397 ^
               BuildNumber.GetHashCode()) * 397 ^ (Status != null ? StringComparer.InvariantCultureIgnoreCase.GetHashCode(Status) : 0);
    }
}
