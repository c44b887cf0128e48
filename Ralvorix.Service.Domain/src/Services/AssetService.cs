/*
 * Links an Asset to an AssetServiceUni record through ServiceUniqueId and adds per-asset data:
 * nullable capability flags, the started state, optional start and state ids, navigation
 * references and a LastChanged time.
 */
using System;

namespace Ralvorix.Service.Domain.Services;

public class AssetService
{
    public int Id { get; set; }

    public int AssetId { get; set; }

    public int ServiceUniqueId { get; set; }

    public bool? AcceptPause { get; set; }

    public bool? AcceptStop { get; set; }

    public bool? DesktopInteract { get; set; }

    public bool Started { get; set; }

    public int? StartId { get; set; }

    public int? StateId { get; set; }

    public DateTime LastChanged { get; set; }

    public virtual Asset Asset { get; set; }

    public virtual AssetServiceUni ServiceUni { get; set; }

    public virtual AssetServiceStartMode StartMode { get; set; }

    public virtual AssetServiceState State { get; set; }
}
