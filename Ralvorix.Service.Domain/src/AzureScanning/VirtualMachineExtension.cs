/*
 * Records one extension of a virtual machine by name, type and handler version, linked through
 * AzureVirtualMachineId.
 */
namespace Ralvorix.Service.Domain.AzureScanning
{
    public class VirtualMachineExtension
    {
        public VirtualMachineExtension()
        {
        }

        public int Id { get; set; }
        public int AzureVirtualMachineId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string TypeHandlerVersion { get; set; }
    }
}
