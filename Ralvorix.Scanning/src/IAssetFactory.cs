/*
 * Defines a factory whose one parameterless method produces a ScanningAsset.
 */
using Ralvorix.Service.Domain.Scanning;

namespace Ralvorix.Scanning
{
    public interface IAssetFactory
    {
        ScanningAsset Create();
    }
}
