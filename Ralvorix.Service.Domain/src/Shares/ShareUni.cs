/*
 * A share definition that many Share rows can point to; its Shares list has no initializer, so it
 * starts as null.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Shares;

public class ShareUni
{
    public virtual List<Share> Shares { get; set; }

    public int Id { get; set; }

    public string Caption { get; set; }

    public string Name { get; set; }

    public string Path { get; set; }

    public long? Type { get; set; }

    public string Hash { get; set; }

    public DateTime CreationDate { get; set; }
}
