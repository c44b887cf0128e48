namespace Ralvorix.Service.Utilities.IpScanning
{
    /// <summary>
    /// The port scanner that an asset's scan uses; the assets hold one.
    /// </summary>
    public interface IPortScanner
    {
        bool CheckOpenPortTcp(int port);
    }
}
