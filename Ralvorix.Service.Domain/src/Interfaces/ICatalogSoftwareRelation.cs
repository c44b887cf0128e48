/*
 * Relates an asset to an optional catalog software id and tracks the last normalization attempt.
 */
using System;

namespace Ralvorix.Service.Domain.Interfaces
{
    public interface ICatalogSoftwareRelation
    {
        int Id { get; set; }
        long? CatalogSoftwareId { get; set; }
        int AssetId { get; set; }
        DateTime? LastNormalizationAttempt { get; set; }
    }
}
