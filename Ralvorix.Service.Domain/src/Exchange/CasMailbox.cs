/*
 * Per-mailbox OWA and ActiveSync flags, nullable so that either can be left unset.
 */
namespace Ralvorix.Service.Domain.Exchange
{
    public class CasMailbox
    {
        public CasMailbox() { }

        public string Identity { get; set; }
        public bool? OwaEnabled { get; set; }
        public bool? ActiveSyncEnabled { get; set; }
    }
}
