/*
 * Stores one operation mode of a device, with its id, value and description, linked back by
 * IomtDeviceId.
 */
namespace Ralvorix.Service.Domain.IoMT;

public class IomtOperationMode : IEntity
{
    public int Id { get; set; }
    public int IomtDeviceId { get; set; }
    public int OperationModeId { get; set; }
    public string Value { get; set; }
    public string Description { get; set; }

    public virtual IomtDevice IomtDevice { get; set; }
}
