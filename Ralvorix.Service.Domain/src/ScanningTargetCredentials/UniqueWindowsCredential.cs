/*
 * Attaches a SystemCredential to one asset, named by its AssetUnique string and scoped by CloudId.
 * Unlike UniqueIPCredential, it has no Priority.
 */
using Ralvorix.Service.Domain.Interfaces;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    public class UniqueWindowsCredential : IHasCredId, IEntity
    {
        public string AssetUnique { get; set; }

        public int CredId { get; set; }

        public int Id { get; set; }

        public string CloudId { get; set; } = string.Empty;

        public SystemCredential Credential { get; set; }
    }
}
