/*
 * Gives a shared shape for linking a scanning target of type T to a stored SystemCredential, with
 * a priority and a cloud scope. Each concrete subclass only fixes T.
 */
using Ralvorix.Service.Domain.Interfaces;
using Ralvorix.Service.Domain.ScanningTargets;

namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Generic classes are invariant, so T must derive from ScanningTarget&lt;ScanSchedule&gt;
    /// itself. A target closed over another schedule type cannot be used here, even if that type
    /// derives from ScanSchedule.
    /// </summary>
    public abstract class ScanningTargetCredential<T> : IEntity, ICloud, IHasCredId where T : ScanningTarget<ScanSchedules.ScanSchedule>
    {
        /// <summary>
        /// ScanningTargetId and CredId hold plain key values. ScanningTarget and Credential hold
        /// the matching objects and are nullable, so code that reads them must handle null.
        /// </summary>
        public int ScanningTargetId { get; set; }

        public int CredId { get; set; }

        public SystemCredential? Credential { get; set; }

        public int Priority { get; set; }
        public int Id { get; set; }

        public T? ScanningTarget { get; set; }

        /// <summary>
        /// There is no initializer, so CloudId is null on a new instance, unlike the empty-string
        /// default in DomainCredential.
        /// </summary>
        public string CloudId { get; set; }
    }
}
