/*
 * Names a kind of asset relation, with a reverse name for the other direction and icons in three
 * sizes.
 */
namespace Ralvorix.Service.Domain;

public class AssetRelationType : IEntity
{
    public AssetRelationType()
    {
    }

    public int Id { get; set; }
    public string Name { get; set; }
    /// <summary>
    /// Starts as false rather than null.
    /// </summary>
    public bool? Standard { get; set; } = false;
    public string RelationTypeIcon10 { get; set; }
    public string RelationTypeIcon16 { get; set; }
    public string RelationTypeIcon48 { get; set; }
    public string ReverseName { get; set; }
    public string? CloudId { get; set; }
}
