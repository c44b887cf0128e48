/*
 * Abstract base giving each exclusion kind an integer Id and an optional CloudId.
 */
namespace Ralvorix.Service.Domain.AssetExclusion;

public abstract class AssetExclusion : IEntity, ICloud
{
    protected AssetExclusion() { }
    public int Id { get; set; }
    public string? CloudId { get; set; }
}
