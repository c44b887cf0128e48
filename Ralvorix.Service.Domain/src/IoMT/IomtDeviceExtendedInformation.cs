/*
 * Stores one key/value pair for a device, linked by IomtDeviceId and the IomtDevice reference.
 */
namespace Ralvorix.Service.Domain.IoMT;

public class IomtDeviceExtendedInformation : IEntity
{
    public int Id { get; set; }
    public int IomtDeviceId { get; set; }
    public string Key { get; set; }
    public string Value { get; set; }

    public virtual IomtDevice IomtDevice { get; set; }
}
