/*
 * Links a parent asset to a child asset by their nullable IDs, with a type, comments, position and
 * optional start and end dates.
 */
using System;

namespace Ralvorix.Service.Domain;

public class AssetRelation : IEntity
{
    public AssetRelation()
    {
    }

    public int Id { get; set; }
    public int? ParentAssetID { get; set; }
    public int? ChildAssetID { get; set; }
    public int? Type { get; set; }
    public string Comments { get; set; }
    public DateTime Lastchanged { get; set; }
    public int? posX { get; set; }
    public int? posY { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }
    public string? CloudId { get; set; }

    /// <summary>
    /// Only the parent has a navigation; the child is reached by ChildAssetID alone.
    /// </summary>
    public Asset ParentAsset { get; set; }
}
