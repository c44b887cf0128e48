namespace Ralvorix.Echo.Client.IBL
{
    /// <summary>
    /// The basic facts of a computer that ComputerScanReader reads before the inventory scan.
    /// </summary>
    public interface IComputerScan
    {
    }
}
