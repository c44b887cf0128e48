/*
 * ActiveSyncDevice extended with an integer ServerId.
 */
namespace Ralvorix.Service.Domain.Exchange
{
    public class ExchangeActiveSyncDevice : ActiveSyncDevice
    {
        public ExchangeActiveSyncDevice() { }
        
        public int ServerId { get; set; }
    }
}
