/*
 * Describes one autorun entry by caption, command and creation date, and lists the Autorun rows
 * that refer to it.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Autorun;

public class AutorunUni
{
    public AutorunUni()
    {
    }

    public int Id { get; set; }
    public string Caption { get; set; }
    public string Command { get; set; }
    public DateTime CreationDate { get; set; }

    public virtual List<Autorun> Autoruns { get; set; }
}
