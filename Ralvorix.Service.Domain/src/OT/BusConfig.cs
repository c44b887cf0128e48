/*
 * Describes one bus by its owning module or main module, index, name, type and size, plus the
 * modules on it.
 */
using System;
using System.Collections.Generic;
using Ralvorix.Service.Domain.Enums.NetworkDiscovery.OT;

namespace Ralvorix.Service.Domain.OT;

public class BusConfig
{
    public Guid Id { get; set; }
    public Guid? ModuleId { get; set; }
    public Guid? MainModuleId { get; set; }
    public int Index { get; set; }
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// Nullable, but it starts as Backplane until it is set.
    /// </summary>
    public BusType? Type { get; set; } = BusType.Backplane;
    public int MaxSize { get; set; }
    /// <summary>
    /// Starts as an empty list, so modules can be added at once.
    /// </summary>
    public List<Module> Modules { get; set; } = [];
    public int ModuleStartIndex { get; set; }
}
