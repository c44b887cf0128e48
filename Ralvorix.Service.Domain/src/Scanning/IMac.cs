namespace Ralvorix.Service.Domain.Scanning
{
    /// <summary>
    /// Marks an asset that the Mac scan takes.
    /// </summary>
    public interface IMac
    {
    }
}
