using System;

namespace Ralvorix.Service.Domain.OT;

public class MainModuleFirmwareHistory
{
    public Guid Id { get; set; }
    public Guid MainModuleId { get; set; }
    public string Firmware { get; set; }
    public DateTime? From { get; set; }
    /// <summary>
    /// From may be null, but Until always holds a value.
    /// </summary>
    public DateTime Until { get; set; }
}
