/*
 * Names an asset state and keeps a PreserveOnRescan flag and a last change time for it.
 */
using System;

namespace Ralvorix.Service.Domain;

public class AssetState : IEntity
{
    public AssetState()
    {
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public DateTime LastChanged { get; set; }
    public string? CloudId { get; set; }
    public bool PreserveOnRescan { get; set; }
}
