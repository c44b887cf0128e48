/*
 * A service state value with its text and the asset services in it.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Services;

public class AssetServiceState
{
    public int Id { get; set; }

    public string State { get; set; }

    public virtual List<AssetService> Services { get; set; }
}
