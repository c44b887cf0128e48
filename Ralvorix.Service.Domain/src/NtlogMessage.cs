/*
 * Stores a message text together with a Hash string and an Id.
 */
namespace Ralvorix.Service.Domain
{
    public class NtlogMessage :IEntity
    {
        public int Id { get; set; }

        public string Hash { get; set; }

        public string Message { get; set; }
    }
}
