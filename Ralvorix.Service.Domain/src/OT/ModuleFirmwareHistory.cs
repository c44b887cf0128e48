/*
 * Holds one firmware value of a module and the span it was in use, with an optional From date.
 */
using System;

namespace Ralvorix.Service.Domain.OT;

public class ModuleFirmwareHistory
{
    public Guid Id { get; set; }
    public Guid ModuleId { get; set; }
    public string Firmware { get; set; }
    public DateTime? From { get; set; }
    public DateTime Until { get; set; }
}
