namespace Ralvorix.Service.Domain.ScanningTargetCredentials
{
    /// <summary>
    /// Marks a link that names a credential by its id.
    /// </summary>
    public interface IHasCredId
    {
        int CredId { get; set; }
    }
}
