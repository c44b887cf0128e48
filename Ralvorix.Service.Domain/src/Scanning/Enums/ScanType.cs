namespace Ralvorix.Service.Domain.Scanning.Enums
{
    /// <summary>
    /// How much of a computer a local scan covers.
    /// </summary>
    public enum ScanType
    {
        NonForce,
        Regular,
        FullScan
    }
}
