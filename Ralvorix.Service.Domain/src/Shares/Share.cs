/*
 * Links an Asset to a ShareUni record through ShareUniqueId and records when the link last
 * changed.
 */
using System;

namespace Ralvorix.Service.Domain.Shares;

public class Share
{
    public int Id { get; set; }

    public int AssetId { get; set; }

    public int ShareUniqueId { get; set; }

    public DateTime LastChanged { get; set; }

    public virtual Asset Asset { get; set; }

    public virtual ShareUni ShareUni { get; set; }
}
