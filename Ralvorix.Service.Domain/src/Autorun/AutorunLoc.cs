/*
 * Names one autorun location and lists the Autorun rows that use it.
 */
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Autorun;

public class AutorunLoc
{
    public AutorunLoc()
    {
    }

    public int Id { get; set; }
    public string Location { get; set; }

    public virtual List<Autorun> Autoruns { get; set; }
}
