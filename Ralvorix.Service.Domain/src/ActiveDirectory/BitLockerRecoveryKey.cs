/*
 * Holds one recovery key string for an AdObject.
 */
namespace Ralvorix.Service.Domain.ActiveDirectory
{
    public class BitLockerRecoveryKey
    {
        public int Id { get; set; }
        public int AdObjectId { get; set; }
        public string RecoveryKey { get; set; }
    }
}
