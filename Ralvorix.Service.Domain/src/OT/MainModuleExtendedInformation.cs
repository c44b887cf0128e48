using System;

namespace Ralvorix.Service.Domain.OT;

public class MainModuleExtendedInformation : IEntity
{
    public int Id { get; set; }
    public Guid MainModuleId { get; set; }
    public string Key { get; set; }
    public string Value { get; set; }
}
