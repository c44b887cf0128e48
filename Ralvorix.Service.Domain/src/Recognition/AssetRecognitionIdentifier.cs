/*
 * Pairs an asset id with a recognition device GUID and the time that pairing was last seen.
 */
using System;

namespace Ralvorix.Service.Domain.Recognition
{
    public class AssetRecognitionIdentifier
    {
        public AssetRecognitionIdentifier()
        {
        }

        public int AssetId { get; set; }
        public Guid RecognitionDeviceId { get; set; }
        public DateTime LastSeen { get; set; }
    }
}
