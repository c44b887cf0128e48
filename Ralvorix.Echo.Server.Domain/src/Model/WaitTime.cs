/*
 * Wait time entry with an integer id and a mode string; it has no Guid id.
 */
namespace Ralvorix.Echo.Server.Domain.Model
{
    public class WaitTime
    {
        public int Id { get; set; }

        public string Mode { get; set; }
    }
}
