/*
 * Whether recognition targets a device (zero, the default) or an asset.
 */
namespace Ralvorix.Service.Domain.Recognition
{
    public enum RecognitionTargetType
    {
        Device = 0,
        Asset = 1
    }
}
