/*
 * A service definition that many AssetService rows can point to; its Services list starts empty
 * rather than null.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Service.Domain.Services;

public class AssetServiceUni
{
    public virtual List<AssetService> Services { get; set; } = new();

    public int Id { get; set; }

    public string Caption { get; set; }

    public string Name { get; set; }

    public string PathName { get; set; }

    public string StartName { get; set; }

    public string Hash { get; set; }
        
    public DateTime CreationDate { get; set; }
}
