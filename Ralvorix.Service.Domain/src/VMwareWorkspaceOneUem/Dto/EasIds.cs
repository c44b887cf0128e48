/*
 * Declares a type with no fields or properties, so an instance carries no data; Device refers to
 * one through EasIds.
 */
namespace Ralvorix.Service.Domain.VMwareWorkspaceOneUem.Dto
{
    public class EasIds
    {
        public EasIds()
        {
        }
    }
}
