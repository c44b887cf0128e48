/*
 * A start mode value with its text and the asset services that use it.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Services;

public class AssetServiceStartMode
{
    public int Id { get; set; }

    public string StartMode { get; set; }

    public virtual List<AssetService> Services { get; set; }
}
