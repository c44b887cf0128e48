/*
 * Describes a named group of assets with its filters, and can copy itself.
 */
using System.Collections.Generic;
using System.Linq;
using Ralvorix.Service.Domain.Enums;
using Ralvorix.Service.Domain.Oid;

namespace Ralvorix.Service.Domain;

public class AssetGroup
{
    /// <summary>
    /// Both lists start empty, so code can add to them without a null check.
    /// </summary>
    public AssetGroup()
    {
        Assets = [];
        AssetGroupFilters = [];
    }

    public int AssetGroupId { get; set; }
    public string? Name { get; set; }
    public bool Builtin { get; set; }
    public bool? Dynamic { get; set; }
    public List<Asset> Assets { get; set; }
    public List<AssetGroupFilter> AssetGroupFilters { get; set; }
    public CloudStatus CloudStatus { get; set; }

    /// <summary>
    /// Filters go into a new list that holds the same filter objects, but Assets shares the
    /// original list, so changing it in one group shows in the other; CloudStatus is not copied and
    /// keeps its default.
    /// </summary>
    public AssetGroup Clone() =>
        new()
        {
            AssetGroupId = AssetGroupId,
            Name = Name,
            Builtin = Builtin,
            Dynamic = Dynamic,
            AssetGroupFilters = AssetGroupFilters.Select(f => f).ToList(),
            Assets = Assets
        };
}
