/*
 * Plain data holder linking a computer-system record id to an asset id, with a nullable domain
 * role that may be absent.
 */
using System.Diagnostics.CodeAnalysis;

namespace Ralvorix.Service.Domain
{
    [ExcludeFromCodeCoverage]
    public class ComputerSystem
    {
        public ComputerSystem()
        {
        }

        public int ComputerSystemId { get; set; }
        public int AssetId { get; set; }
        public int? DomainRole { get; set; }
    }
}
