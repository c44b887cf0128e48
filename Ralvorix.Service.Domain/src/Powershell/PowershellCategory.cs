/*
 * Describes a PowerShell script category by id, display name and icon.
 */
namespace Ralvorix.Service.Domain.Powershell
{
    public class PowershellCategory
    {
        public PowershellCategory()
        {
        }

        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
