namespace Ralvorix.Service.Utilities.BaseClasses
{
    /// <summary>
    /// An error met while scanning an asset, carried in the asset's scan result.
    /// </summary>
    public class AssetError
    {
        public AssetErrorType ErrorType { get; set; }

        public string Message { get; set; }
    }
}
