namespace Ralvorix.Service.Domain.Recognition;

/// <summary>
/// Represents the AssetIds and MacAddresses that should be treated by a processor after completion of the recognition process 
/// </summary>
public sealed class RecognizedBatch
{
    /// <summary>
    /// Null collections become empty arrays, so AssetIds and MacAddresses are never null.
    /// </summary>
    public RecognizedBatch(IReadOnlyCollection<int> assetIds, IReadOnlyCollection<string> macAddresses)
    {
        AssetIds = assetIds ?? Array.Empty<int>();
        MacAddresses = macAddresses ?? Array.Empty<string>();
    }

    /// <summary>
    /// Empty recognized batch for initialization
    /// </summary>
    public static readonly RecognizedBatch Empty = new(null, null);

    /// <summary>
    /// AssetIds that successfully pass through the recognition process
    /// </summary>
    public IReadOnlyCollection<int> AssetIds
    { get; }

    /// <summary>
    /// MacAddresses that successfully pass through the recognition process
    /// </summary>
    public IReadOnlyCollection<string> MacAddresses
    { get; }

    /// <summary>
    /// Returns whether this recognized batch is mean no items are recognized 
    /// </summary>
    public bool IsEmpty
        => AssetIds.Count == 0 && MacAddresses.Count == 0;
    
}
