/*
 * PCI card record for a Linux asset: device id, type, card and subsystem names and manufacturers,
 * last change time, and the owning Asset.
 */
namespace Ralvorix.Service.Domain.Linux
{
    public interface ILinuxPciCard
    {
        int Id { get; set; }
        int AssetId { get; set; }
        string DeviceId { get; set; }
        string Type { get; set; }
        string Name { get; set; }
        string Manufacturer { get; set; }
        string SubsystemName { get; set; }
        string SubsystemManufacturer { get; set; }
        System.DateTime LastChanged { get; set; }
        Asset Asset { get; set; }
    }
}
