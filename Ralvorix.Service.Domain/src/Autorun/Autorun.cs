/*
 * Joins an asset to an autorun entry and its location through three ids, with a navigation to each
 * and a last change time.
 */
using System;

namespace Ralvorix.Service.Domain.Autorun;

public class Autorun
{
    public Autorun()
    {
    }

    public int Id { get; set; }
    public int AssetId { get; set; }
    public int AutorunUniId { get; set; }
    public int AutorunLocationId { get; set; }
    public DateTime LastChanged { get; set; }

    public virtual Asset Asset { get; set; }
    public virtual AutorunUni AutorunUni { get; set; }
    public virtual AutorunLoc AutorunLoc { get; set; }
}
